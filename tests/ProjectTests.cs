/*
 * Tests the project lifecycle through the shared component: New, Open, Save and Close, listing and
 * importing VPUs and buses from an .osa file, removing VPUs, and making port connections by name
 * or explicitly. Outcomes are checked partly through the type names of the messages collected
 * since the last Reset. Most tests work on a fresh copy of Sample.osa made by OpenSample, so edits
 * and saves never touch the shipped file. The Port helper finds a port entity by VPU name and port
 * name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.Veos.Common.Components.VeosAccess;
using torneTec.Veos.Components.SimulationControl.Entities;
using Xunit;

namespace torneTec.Veos.Components.SimulationControl.Tests
{
    /// <summary>
    /// Jobs 2 to 5 and 9 to 14: the project, its file, its VPUs, buses and port connections.
    /// </summary>
    [Collection("Component")]
    public class ProjectTests
    {
        private readonly ComponentFixture fixture;

        public ProjectTests(ComponentFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The type names of the submitted messages; OpenSample and Reset clear the list, so only
        /// messages from the current test appear.
        /// </summary>
        private string[] MessageNames
        {
            get { return this.fixture.Messages.Select(message => message.GetType().Name).ToArray(); }
        }

        [Fact]
        public void NewIsRefusedWhileTheProjectIsDirty()
        {
            var control = this.fixture.Reset();
            // A new project has no VPUs, its author is the current user name, and CreateNewMessage
            // is reported.
            Assert.True(control.New());
            Assert.Empty(control.CurrentProject.Vpus);
            Assert.Equal(Environment.UserName, control.CurrentProject.ProjectAuthor);
            Assert.Contains("CreateNewMessage", this.MessageNames);

            // Editing the description makes the project dirty. New is then refused, the same
            // project stays current, and DirtyProjectPresentMessage is reported.
            control.CurrentProject.ProjectDescription = "changed";
            Assert.True(control.IsDirty);
            var project = control.CurrentProject;
            Assert.False(control.New());
            Assert.Same(project, control.CurrentProject);
            Assert.Contains("DirtyProjectPresentMessage", this.MessageNames);
        }

        [Fact]
        public void OpenReadsAnOsaAndRefusesABadFile()
        {
            var file = this.fixture.OpenSample();
            var project = this.fixture.Control.CurrentProject;
            // OSAFile holds the full path of the opened copy.
            Assert.Equal(Path.GetFullPath(file), project.OSAFile);
            // VPUs are listed in file order: EngineEcu, then BodyEcu.
            Assert.Equal(new[] { "EngineEcu", "BodyEcu" }, project.Vpus.Select(vpu => vpu.Name));
            Assert.Equal("PowertrainCan", project.Buses.Single().Name);
            Assert.True(this.fixture.Control.State.SimulatorState.IsDownloadAvailable);

            var bad = Path.Combine(this.fixture.Folder, "bad.osa");
            // A truncated XML file cannot be loaded. The failed Open leaves no current project and
            // reports LoadFileFailedMessage.
            File.WriteAllText(bad, "<SimulationSystem");
            var control = this.fixture.Control;
            Assert.False(control.Open(bad));
            Assert.Null(control.CurrentProject);
            Assert.Contains("LoadFileFailedMessage", this.MessageNames);
            Assert.False(control.State.ProjectState.IsCloseAvailable);
            // The previous project object is detached, so editing it no longer makes the control
            // dirty.
            project.ProjectDescription = "changed after leaving the project";
            Assert.False(control.IsDirty);

            Assert.True(control.Open(file));
            control.CurrentProject.ProjectDescription = "changed";
            // The path names a file that was never written; the refusal is reported as
            // DirtyProjectPresentMessage because the reopened project was edited.
            Assert.False(control.Open(Path.Combine(this.fixture.Folder, "refused.osa")));
            Assert.Contains("DirtyProjectPresentMessage", this.MessageNames);
            // Download is asserted to succeed after the kernel process is terminated, while the
            // project still holds unsaved edits.
            SimulatorKernelProcess.Terminate();
            Assert.True(control.Download());
        }

        [Fact]
        public void SaveWritesTheProjectAndTellsWhyItFailed()
        {
            this.fixture.OpenSample();
            var control = this.fixture.Control;
            // Both the new simulation time and the 7 connections made by name must survive saving
            // and reopening.
            control.CurrentProject.ProjectConfiguration.SimulationTime = 42;
            Assert.Equal(7, control.ConnectUnconnectedPortsByName());
            var copy = Path.Combine(this.fixture.Folder, "saved.osa");
            // Saving under a new path makes that path the OSAFile and clears the dirty flag.
            Assert.True(control.Save(copy));
            Assert.False(control.IsDirty);
            Assert.Equal(copy, control.CurrentProject.OSAFile);
            Assert.Contains("SaveFileFinishedMessage", this.MessageNames);

            // Saving into a folder that does not exist fails and reports
            // SaveFileNoDirectoryMessage.
            Assert.False(control.Save(Path.Combine(this.fixture.Folder, "missing", "saved.osa")));
            Assert.Contains("SaveFileNoDirectoryMessage", this.MessageNames);

            // Reset returns the same control object, so control now refers to the reopened copy.
            Assert.True(this.fixture.Reset().Open(copy));
            Assert.Equal(42, control.CurrentProject.ProjectConfiguration.SimulationTime);
            Assert.Equal("EngineEcu.EngineSpeed", Port(control.CurrentProject, "BodyEcu", "EngineSpeed").ReceivesFrom);
        }

        [Fact]
        public void CloseSavesFirstOrDiscards()
        {
            var control = this.fixture.Reset();
            Assert.True(control.New());
            // Close(false) saves before closing, and a project with no file yet cannot be saved,
            // so the close fails.
            Assert.False(control.Close(false));
            Assert.Contains("CloseProjectFailedMessage", this.MessageNames);

            var file = Path.Combine(this.fixture.Folder, "closed.osa");
            Assert.True(control.Save(file));
            Assert.Equal(file, control.CurrentProject.OSAFile);
            control.CurrentProject.ProjectDescription = "saved on close";
            Assert.True(control.Close(false));
            Assert.Null(control.CurrentProject);
            Assert.Contains("CloseProjectFinishedMessage", this.MessageNames);

            Assert.True(control.Open(file));
            Assert.Equal("saved on close", control.CurrentProject.ProjectDescription);
            // Close(true) discards the edit, so the reopened file still holds the saved
            // description.
            control.CurrentProject.ProjectDescription = "discarded";
            Assert.True(control.Close(true));
            Assert.False(control.IsDirty);
            Assert.True(control.Open(file));
            Assert.Equal("saved on close", control.CurrentProject.ProjectDescription);
        }

        [Fact]
        public void VpusAndBusesOfAnotherOsaAreListed()
        {
            var control = this.fixture.Reset();
            // Listing works without an open project and reads the file directly.
            Assert.Equal(new[] { "EngineEcu", "BodyEcu" }, control.GetVpusFromOsa(this.fixture.SampleOsa).Select(vpu => vpu.Name));
            var bus = control.GetBusesFromOsa(this.fixture.SampleOsa).Single();
            Assert.Equal("PowertrainCan", bus.Name);
            Assert.Equal(500000u, bus.BitsPerSecond);

            // A whitespace path gives ArgumentNullException and a missing file gives
            // ArgumentException; Assert.Throws checks the exact type.
            Assert.Throws<ArgumentNullException>(() => control.GetVpusFromOsa(" "));
            Assert.Throws<ArgumentException>(() => control.GetBusesFromOsa(Path.Combine(this.fixture.Folder, "none.osa")));
        }

        [Fact]
        public void ImportTakesAVpuWithOrWithoutItsBuses()
        {
            var control = this.fixture.Reset();
            Assert.True(control.New());
            var project = control.CurrentProject;
            var vpus = control.GetVpusFromOsa(this.fixture.SampleOsa);

            // Importing with true also brings in the VPU's bus, and its bus controller refers to
            // that bus by name.
            project.ImportVpu(vpus[0], true);
            Assert.Equal("EngineEcu", project.Vpus.Single().Name);
            Assert.Equal("PowertrainCan", project.Buses.Single().Name);
            Assert.Equal("PowertrainCan", project.Vpus.Single().BusControllers.Single().ConnectedTo);

            // Importing with false adds the VPU but no bus, so one bus remains.
            project.ImportVpu(control.GetVpusFromOsa(this.fixture.SampleOsa)[1], false);
            Assert.Equal(2, project.Vpus.Count);
            Assert.Single(project.Buses);

            // Importing a VPU already in the project throws ArgumentException and leaves the count
            // at 2.
            Assert.Throws<ArgumentException>(() => project.ImportVpu(control.GetVpusFromOsa(this.fixture.SampleOsa)[0], true));
            Assert.Equal(2, project.Vpus.Count);
        }

        [Fact]
        public void RemoveTakesTheVpuAndItsBuses()
        {
            this.fixture.OpenSample();
            var project = this.fixture.Control.CurrentProject;
            // Connecting first makes the removal below also have to clear BodyEcu's incoming
            // connection.
            Assert.Equal(7, this.fixture.Control.ConnectUnconnectedPortsByName());

            // After EngineEcu is removed, the bus stays while BodyEcu remains, and
            // BodyEcu.EngineSpeed receives from nothing (an empty string).
            project.RemoveVpu(project.Vpus.First(vpu => vpu.Name == "EngineEcu"));
            Assert.Equal("BodyEcu", project.Vpus.Single().Name);
            Assert.Single(project.Buses);
            Assert.Equal(string.Empty, Port(project, "BodyEcu", "EngineSpeed").ReceivesFrom);
            Assert.Contains("RemoveVpuMessage", this.MessageNames);
            var saved = Path.Combine(this.fixture.Folder, "removed.osa");
            Assert.True(this.fixture.Control.Save(saved));
            // The saved file keeps one BusController, with only Rx and Tx children, and two
            // Message elements.
            var document = XDocument.Load(saved);
            var controller = document.Descendants("BusController").Single();
            Assert.Equal(new[] { "Rx", "Tx" }, controller.Elements().Select(reference => reference.Name.LocalName));
            Assert.Equal(2, document.Descendants("Message").Count());

            // The name is no longer in the project, so removing it again throws ArgumentException.
            // Removing BodyEcu then empties both VPUs and buses.
            Assert.Throws<ArgumentException>(() => project.RemoveVpu("EngineEcu"));
            project.RemoveVpu("BodyEcu");
            Assert.Empty(project.Vpus);
            Assert.Empty(project.Buses);
        }

        [Fact]
        public void ConnectByNameJoinsInputsToOutputsOfTheSameName()
        {
            this.fixture.OpenSample();
            var control = this.fixture.Control;
            var changes = 0;
            SimulationNotificationHandler onChange = () => changes++;
            control.ConnectionStateChanged += onChange;
            try
            {
                // The call makes 7 connections without raising ConnectionStateChanged. A second
                // call finds nothing left to connect and returns 0.
                Assert.Equal(7, control.ConnectUnconnectedPortsByName());
                Assert.Equal(0, changes);
                Assert.Equal(0, control.ConnectUnconnectedPortsByName());
            }
            finally
            {
                control.ConnectionStateChanged -= onChange;
            }

            var project = control.CurrentProject;
            // Connections go both ways: BodyEcu outputs feed EngineEcu inputs too. Vector ports
            // are matched element by element, shown as "Vpu.Port[index]". DoorOpen has no partner
            // of the same name, so its text is empty.
            Assert.Equal("BodyEcu.BrakePedal", Port(project, "EngineEcu", "BrakePedal").ReceivesFrom);
            Assert.Equal("EngineEcu.WheelSpeeds[3]", Port(project, "BodyEcu", "WheelSpeeds").DataElements.Last().ReceivedFromDisplay);
            Assert.Equal(string.Empty, Port(project, "BodyEcu", "DoorOpen").SendsToDisplay);
            Assert.False(control.State.SimulatorState.IsDownloadAvailable);
        }

        [Fact]
        public void TwoPortsAreConnectedAndDisconnected()
        {
            this.fixture.OpenSample();
            var control = this.fixture.Control;
            var project = control.CurrentProject;
            var changes = 0;
            SimulationNotificationHandler onChange = () => changes++;
            control.ConnectionStateChanged += onChange;
            try
            {
                project.ConnectVpuPorts("EngineEcu", "WheelSpeeds", "BodyEcu", "WheelSpeeds", 2, 1);
                project.ConnectVpuPorts("EngineEcu", "EngineSpeed", "BodyEcu", "EngineSpeed", 0, 0);
                Assert.True(changes > 0);
            }
            finally
            {
                control.ConnectionStateChanged -= onChange;
            }

            // InitVpuConnections is called before the connection texts are read, both here and
            // after the removals.
            project.InitVpuConnections();
            var wheels = Port(project, "BodyEcu", "WheelSpeeds");
            Assert.Equal("EngineEcu.WheelSpeeds[2]", wheels.DataElements.ElementAt(1).ReceivedFromDisplay);
            // An unconnected element's ReceivedFromDisplay is null, while an unconnected port's
            // ReceivesFrom is an empty string.
            Assert.Null(wheels.DataElements.ElementAt(0).ReceivedFromDisplay);
            Assert.Equal("BodyEcu.EngineSpeed", Port(project, "EngineEcu", "EngineSpeed").SendsToDisplay);
            Assert.Equal("EngineEcu.EngineSpeed", Port(project, "BodyEcu", "EngineSpeed").ReceivesFrom);
            // BodyEcu.EngineSpeed already receives from EngineEcu.EngineSpeed, so connecting
            // CoolantTemp to it throws a plain Exception.
            Assert.Throws<Exception>(() => project.ConnectVpuPorts("EngineEcu", "CoolantTemp", "BodyEcu", "EngineSpeed", 0, 0));

            var speed = Port(project, "BodyEcu", "EngineSpeed");
            // The scalar overload takes only the element; the vector overload also takes the
            // source and destination indices used when connecting (2, 1). The source's
            // SendsToDisplay is empty right afterwards.
            speed.RemoveVpuPortConnection(speed.DataElements.Single());
            wheels.RemoveVpuPortConnection(wheels.DataElements.ElementAt(1), 2, 1);
            Assert.Equal(string.Empty, Port(project, "EngineEcu", "WheelSpeeds").DataElements.ElementAt(2).SendsToDisplay);
            project.InitVpuConnections();
            Assert.Equal(string.Empty, speed.ReceivesFrom);
            Assert.False(speed.DataElements.Single().IsConnected);
            Assert.False(wheels.DataElements.ElementAt(1).IsConnected);
        }

        [Fact]
        public void PropertyGridShowsLocalizedPropertiesAndEditsMakeTheProjectDirty()
        {
            this.fixture.OpenSample();
            var control = this.fixture.Control;
            var configuration = control.CurrentProject.ProjectConfiguration;
            // TypeDescriptor reads the display name, category and description attributes that a
            // property grid would show.
            var property = TypeDescriptor.GetProperties(configuration)["SingleStepTime"];
            Assert.Equal("SingleStepTime", property.DisplayName);
            Assert.Equal("1. Simulation Time Options", property.Category);
            Assert.Equal("Step time of simulation", property.Description);
            Assert.Equal("2. Build-Time Options", TypeDescriptor.GetProperties(control.CurrentProject.Vpus.First())["ComPortId"].Category);

            string changed = null;
            EntityPropertyChangedEventHandler onChanged = (sender, args) => changed = args.PropertyName;
            control.ProjectChanged += onChanged;
            try
            {
                Assert.False(control.IsDirty);
                // Setting the value through the property descriptor, as a property grid does,
                // makes the project dirty, raises ProjectChanged with a property name, offers
                // Save, and stores 0.01.
                property.SetValue(configuration, 0.01);
                Assert.True(control.IsDirty);
                Assert.NotNull(changed);
                Assert.True(control.State.ProjectState.IsSaveAvailable);
                Assert.Equal(0.01, configuration.SingleStepTime);
            }
            finally
            {
                control.ProjectChanged -= onChanged;
            }
        }

        /// <summary>
        /// Single throws when the VPU or port name is missing or appears twice.
        /// </summary>
        private static IVpuPortEntity Port(IProject project, string vpuName, string portName)
        {
            return project.Vpus.Single(vpu => vpu.Name == vpuName).VpuPorts.Single(port => port.Name == portName);
        }
    }
}
