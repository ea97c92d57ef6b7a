using torneTec.Veos.Components.SimulationControl.States;

namespace torneTec.Veos.Components.SimulationControl.Internal.States.ProjectStates
{
    /// <summary>
    /// Base for project states, in which every availability flag defaults to false, so a subclass
    /// enables an operation only by overriding its property.
    /// </summary>
    internal abstract class ProjectControlState : IProjectState
    {
        /// <summary>
        /// Gets the current ProjectState
        /// </summary>
        public abstract string State { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the project is available.
        /// </summary>
        public virtual bool IsProjectAvailable
        {
            // A state that does not override this reports no project available.
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save functionality is available.
        /// </summary>
        public virtual bool IsSaveAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save as functionality is available.
        /// </summary>
        public virtual bool IsSaveAsAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the close functionality is available.
        /// </summary>
        public virtual bool IsCloseAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the import functionality is available.
        /// </summary>
        public virtual bool IsImportAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the 'connect all ports' functionality is available.
        /// </summary>
        public virtual bool IsConnectAllPortsAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is static.
        /// </summary>
        /// <value><c>true</c> if this instance is static; otherwise, <c>false</c>.</value>
        public bool IsStatic
        {
            // Not virtual, so every project state reports itself as static regardless of subclass.
            get { return true; }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IState other)
        {
            var ret = false;

            // Any state that is not an IProjectState, including null, is never equal to a project
            // state.
            if (other is IProjectState)
            {
                // Equality is by concrete runtime type only, so two instances of the same state
                // class always compare equal.
                ret = GetType() == other.GetType();
            }

            return ret;
        }
    }
}
