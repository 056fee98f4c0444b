using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RAMIToolbox.Properties;
using Xunit;

namespace RAMIToolbox.Tests
{
    /// <summary>
    /// The hidden AI commands, run as the step-through runs commands (ExecuteCommand), on the files
    /// they read and write on the desktop.
    /// </summary>
    public class HiddenCommandsTests
    {
        [Fact]
        public void CalculateKPI_ShowsTheOperatorShareTimeEMRAndDowntimeOfThePackage()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""Factory"">
                <Element Name=""Production"" Type=""Class"" Stereotype=""BusinessEntity""><TaggedValue Name=""Employees"" Value=""12""/></Element>
                <Element Name=""Office"" Type=""Class"" Stereotype=""BusinessEntity""><TaggedValue Name=""Employees"" Value=""36""/></Element>
                <Element Name=""Visitor"" Type=""Class"" Stereotype=""BusinessEntity""/>
                <Element Name=""Guest"" Type=""Class"" Stereotype=""BusinessEntity""><TaggedValue Name=""Employees"" Value=""some""/></Element>
                <Element Name=""Data"" Type=""Note""><TaggedValue Name=""Downtime"" Value=""20""/><TaggedValue Name=""EMR"" Value=""5%""/></Element>
                <Package Name=""Line""><Element Name=""Mill"" Type=""Activity""><TaggedValue Name=""Time"" Value=""30""/></Element>
                  <Element Name=""Drill"" Type=""Activity""><TaggedValue Name=""Time"" Value=""15""/></Element></Package></Package>
                <Package Name=""Yard""><Element Name=""Load"" Type=""Activity""><TaggedValue Name=""Time"" Value=""10""/></Element></Package></Model>"))
            {
                host.Select("Factory");
                string message = null;
                Dialogs.Answer(f => (message = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));

                host.Addin.ExecuteCommand(Resources.MenuCalculateKPI, "");

                Assert.Equal("Number of operators in the factory: 25%\nE2E production time: 45 min\nEmergency Maintenance Rate: 5%\nDowntime: 20 min", message);

                // A package without any BusinessEntity has no operators.
                host.Select("Yard");
                Dialogs.Answer(f => (message = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));

                host.Addin.ExecuteCommand(Resources.MenuCalculateKPI, "");

                Assert.Equal("Number of operators in the factory: 0%\nE2E production time: 10 min\nEmergency Maintenance Rate: \nDowntime:  min", message);
            }
        }

        [Fact]
        public void OptimizePrice_ShowsThePriceParametersOfTheBusinessEntity()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""Factory"">
                <Element Name=""Product"" Type=""Class"" Stereotype=""BusinessEntity"">
                  <TaggedValue Name=""unit_cost"" Value=""3""/><TaggedValue Name=""a_q"" Value=""0.5""/><TaggedValue Name=""b_q"" Value=""0.3""/>
                  <TaggedValue Name=""k"" Value=""2""/><TaggedValue Name=""price_max"" Value=""20""/><TaggedValue Name=""price_step"" Value=""1""/>
                  <TaggedValue Name=""q_0"" Value=""100""/><TaggedValue Name=""T"" Value=""12""/></Element></Package></Model>"))
            {
                host.Select("Factory/Product");
                string message = null;
                Dialogs.Answer(f => (message = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));

                host.Addin.ExecuteCommand(Resources.MenuPrizeOptimization, "");

                Assert.StartsWith("Time steps in the price schedule: T = 12\nMaximum valid price, dollars: price_max = 20\n", message);
                Assert.EndsWith("price increase : a_q = 0.5\nResponse coefficient for price decrease: b_q = 0.3", message);
            }
        }

        [Fact]
        public void ScheduleProduction_FillsTheGroupsIntoTheDesktopScript()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""Factory"">
                <Element Name=""Press"" Type=""Class"" Stereotype=""Machine""><TaggedValue Name=""Group"" Value=""2""/></Element>
                <Element Name=""Paint"" Type=""Class"" Stereotype=""Process""><TaggedValue Name=""Group"" Value=""1""/></Element>
                <Package Name=""Hall""><Element Name=""Lathe"" Type=""Class"" Stereotype=""Machine""><TaggedValue Name=""Group"" Value=""2""/></Element>
                  <Element Name=""Oven"" Type=""Class"" Stereotype=""Machine""><TaggedValue Name=""Group"" Value=""3""/></Element></Package></Package></Model>"))
            using (var script = new DesktopFile(@"C:\Users\user01\Desktop\\initialize_env.py",
                "n = CREATEACTUALNUMBER\norder = [CREATEORDERCOUNT]\ngroups = CREATENUMBEROFGROUPS\n"))
            using (new DesktopFile(@"C:\Users\user01\Desktop\\initialize_env_template.py", null))
            {
                host.Select("Factory");

                host.Addin.ExecuteCommand(Resources.MenuScheduleProduction, "");

                Assert.Equal("n = 4\norder = [[0, 1], [2], [3]]\ngroups = [2, 2, 1, 3]\n", script.Text);

                // Run again after the group 2 machines moved to group 1: the script gets the new groups.
                host.Element("Factory/Press").TaggedValues.GetByName("Group").Value = "1";
                host.Element("Factory/Hall/Lathe").TaggedValues.GetByName("Group").Value = "1";

                host.Addin.ExecuteCommand(Resources.MenuScheduleProduction, "");

                Assert.Equal("n = 4\norder = [[], [0, 1, 2], [3]]\ngroups = [1, 1, 1, 3]\n", script.Text);
            }
        }

        [Fact]
        public void OptimizeLayout_WritesTheTracedElementsSizesToTheDesktopCsv()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""Factory"">
                <Element Name=""M1"" Type=""Class"" Stereotype=""Machine""><Connector Type=""Abstraction"" Stereotype=""trace"" SupplierID=""8""/></Element>
                <Element Name=""Press"" Type=""Class"" ElementID=""8""><Attribute Name=""Length"" Type=""int"" Default=""347""/>
                  <Attribute Name=""Width"" Type=""int"" Default=""121""/><Attribute Name=""Clearance X"" Type=""int"" Default=""50""/>
                  <Attribute Name=""Clearance Y"" Type=""int"" Default=""60""/></Element>
                <Element Name=""M2"" Type=""Class"" Stereotype=""Machine""><Connector Type=""Abstraction"" Stereotype=""trace"" SupplierID=""9""/></Element>
                <Element Name=""Saw"" Type=""Class"" ElementID=""9""><Attribute Name=""Length"" Type=""int"" Default=""200""/>
                  <Attribute Name=""Width"" Type=""int"" Default=""100""/></Element></Package></Model>"))
            using (var csv = new DesktopFile(@"C:\Users\user01\Desktop\\test.csv", null))
            {
                host.Select("Factory");

                host.Addin.ExecuteCommand(Resources.MenuLayoutOptimization, "");

                // The saw has no clearances: its fields stay empty.
                Assert.Equal("1,347,121,50,60,350 x 130\n2,200,100,,,210 x 110", csv.Text.TrimEnd().Replace("\r", ""));
            }
        }

        [Fact]
        public void PredictiveMaintenance_ExportsTheTagsOfTheLinkedElementToTheDesktopSettings()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""Factory"">
                <Element Name=""Pump"" Type=""Class"" Stereotype=""Machine""><TaggedValue Name=""PA"" Value=""1""/><Connector Type=""Dependency"" SupplierID=""8""/></Element>
                <Element Name=""Sensor"" Type=""Class"" ElementID=""8""><TaggedValue Name=""Min"" Value=""2""/><TaggedValue Name=""Max"" Value=""9""/></Element></Package>
                <Package Name=""Store""><Element Name=""Crane"" Type=""Class"" Stereotype=""Machine""/></Package></Model>"))
            using (var settings = new DesktopFile(@"C:\Users\user01\Desktop\\Settings.xml", "<settings><Min>0</Min></settings>"))
            {
                host.Select("Factory");
                string message = null;
                Dialogs.Answer(f => (message = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));

                host.Addin.ExecuteCommand(Resources.MenuPredictiveMaintenance, "");

                Assert.Equal("Paramters exported!", message);
                Assert.Contains("<settings><Min>2</Min><Max>9</Max></settings>", settings.Text.Replace("\r", "").Replace("\n", "").Replace(" ", ""));

                // A package whose machines have no PA tag exports nothing and says so.
                host.Select("Store");
                Dialogs.Answer(f => (message = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));

                host.Addin.ExecuteCommand(Resources.MenuPredictiveMaintenance, "");

                Assert.Equal("No Machine or Process with a PA tag found!", message);
            }
        }
    }

    /// <summary>
    /// A file at a path the add-in names (a Windows path, kept as it is) or on the desktop, where the
    /// add-in's file dialogs start: made with the given text (none for null) and deleted again. Its
    /// folder is made if missing and kept, since a file dialog fails in a folder that is gone.
    /// </summary>
    internal sealed class DesktopFile : System.IDisposable
    {
        public static readonly string Desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

        public string Path { get; }

        public DesktopFile(string path, string text)
        {
            Path = path;
            var folder = System.IO.Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            if (text != null)
                File.WriteAllText(path, text);
        }

        /// <summary>A file of that name on the desktop.</summary>
        public static DesktopFile OnDesktop(string name, string text = null) =>
            new DesktopFile(System.IO.Path.Combine(Desktop, name), text);

        public string Text => File.ReadAllText(Path);

        public void Dispose() => File.Delete(Path);
    }

    /// <summary>
    /// What the tests read from and type into the runtime's own dialogs.
    /// </summary>
    internal static class RuntimeDialogs
    {
        /// <summary>The text of a message box, null for any other form.</summary>
        public static string MessageText(Form form) =>
            (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);

        /// <summary>
        /// Types the path into an open or save file dialog and confirms it; false for any other form.
        /// The path should be on the desktop: the next dialog starts in its folder.
        /// </summary>
        public static bool ChooseFile(Form form, string path)
        {
            var fileName = Dialogs.Find<ComboBox>(form, c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (fileName == null || !(form.GetType().FullName.Contains("DialogForm")))
                return false;
            fileName.Text = path;
            // Clicked after the answer returns, so the timer can still close a message it raises.
            form.BeginInvoke((MethodInvoker)(() => { if (!Dialogs.Click(form, "Save")) Dialogs.Click(form, "Open"); }));
            return true;
        }
    }
}
