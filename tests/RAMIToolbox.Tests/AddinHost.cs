using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The tests share AddIn.config beside the add-in and the open forms of the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RAMIToolbox.Tests
{
    /// <summary>
    /// Does the host's part for a test: writes the model XML (the EA stand-in's file format) to a
    /// temp folder, opens it, creates the add-in and runs the host's start sequence
    /// (EA_Connect, EA_OnInitializeTechnologies, EA_OnPostInitialized, EA_FileOpen).
    /// Dispose closes the model as the host does, puts AddIn.config back and deletes the folder.
    /// </summary>
    public sealed class AddinHost : IDisposable
    {
        private readonly string _configText;
        private bool _closed;

        public string Folder { get; }
        public string ModelPath { get; }
        public EA.Repository Repository { get; } = new EA.Repository();
        public Addin Addin { get; }

        /// <summary>AddIn.config beside the add-in assembly.</summary>
        public static string ConfigPath =>
            Path.Combine(Path.GetDirectoryName(new Uri(typeof(Addin).Assembly.CodeBase).LocalPath), "AddIn.config");

        /// <param name="modelXml">The model file, e.g. &lt;Model&gt;&lt;Package Name="RAMI 4.0"/&gt;&lt;/Model&gt;.</param>
        /// <param name="settings">AddIn.config settings written before the model is opened, e.g. ("LevelSettings", "WS={…}").</param>
        public AddinHost(string modelXml, params (string Key, string Value)[] settings)
        {
            _configText = File.ReadAllText(ConfigPath);
            Folder = Path.Combine(Path.GetTempPath(), "RAMIToolbox.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            ModelPath = Path.Combine(Folder, "Model.xml");
            File.WriteAllText(ModelPath, modelXml);
            Repository.OpenFile(ModelPath);

            Addin = new Addin();
            foreach (var (key, value) in settings)
                Addin.Core.SetAddInSetting(key, new[] { value }, ";");
            Addin.App = new EA.App(Repository);
            Addin.EA_Connect(Repository);
            Addin.EA_OnInitializeTechnologies(Repository);
            Addin.EA_OnPostInitialized(Repository);
            Addin.EA_FileOpen(Repository);
        }

        /// <summary>
        /// The package, element or diagram at a path of names from a root package, e.g.
        /// "RAMI 4.0/Station/Interoperability/Function Layer/Functions"; null when there is none.
        /// </summary>
        public object Find(string path)
        {
            var names = path.Split('/');
            object item = Repository.Models.Cast<EA.Package>().FirstOrDefault(p => p.Name == names[0]);
            foreach (var name in names.Skip(1))
            {
                switch (item)
                {
                    case EA.Package package:
                        item = package.Packages.Cast<EA.Package>().FirstOrDefault(p => p.Name == name)
                               ?? package.Elements.Cast<EA.Element>().FirstOrDefault(e => e.Name == name)
                               ?? (object)package.Diagrams.Cast<EA.Diagram>().FirstOrDefault(d => d.Name == name);
                        break;
                    case EA.Element element:
                        item = element.Elements.Cast<EA.Element>().FirstOrDefault(e => e.Name == name)
                               ?? (object)element.Diagrams.Cast<EA.Diagram>().FirstOrDefault(d => d.Name == name);
                        break;
                    default:
                        return null;
                }
            }
            return item;
        }

        public EA.Package Package(string path) => (EA.Package)Find(path);
        public EA.Element Element(string path) => (EA.Element)Find(path);
        public EA.Diagram Diagram(string path) => (EA.Diagram)Find(path);

        /// <summary>Selects the item in the model tree and makes it the context item, as a click in the browser does.</summary>
        public object Select(string path)
        {
            var item = Find(path);
            Repository.SetTreeSelection(item);
            Repository.SetContextObject(item);
            return item;
        }

        /// <summary>Opens the diagram as the user does: it becomes current and context, then EA_OnPostOpenDiagram.</summary>
        public EA.Diagram OpenDiagram(string path)
        {
            var diagram = Diagram(path);
            Repository.OpenDiagram(diagram.DiagramID);
            Repository.SetContextObject(diagram);
            Addin.EA_OnPostOpenDiagram(Repository, diagram.DiagramID);
            return diagram;
        }

        /// <summary>Closes the model as the host does (EA_FileClose, EA_Disconnect) and writes it back to ModelPath.</summary>
        public void Close()
        {
            if (_closed)
                return;
            _closed = true;
            Addin.EA_FileClose(Repository);
            Addin.EA_Disconnect();
            Repository.CloseFile();
        }

        public void Dispose()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            try { Close(); }
            finally
            {
                File.WriteAllText(ConfigPath, _configText);
                try { Directory.Delete(Folder, true); } catch (IOException) { }
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs a command shows, from a WinForms timer that runs inside the
    /// dialog's message loop.
    /// </summary>
    public static class Dialogs
    {
        /// <summary>
        /// Before running the command: each tick hands the open modal forms to answer in turn until
        /// it returns true (answered). After timeoutMs any open modal form is closed, so a test
        /// cannot hang. Returns the timer; call more than once for several dialogs in a row.
        /// </summary>
        public static Timer Answer(Func<Form, bool> answer, int timeoutMs = 10000)
        {
            var timer = new Timer { Interval = 100 };
            var started = DateTime.Now;
            timer.Tick += (sender, args) =>
            {
                var forms = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList();
                if (forms.Any(answer) || (DateTime.Now - started).TotalMilliseconds > timeoutMs)
                {
                    timer.Stop();
                    if ((DateTime.Now - started).TotalMilliseconds > timeoutMs)
                        forms.ForEach(f => f.Close());
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>The first control of type T below the form (or control) that matches.</summary>
        public static T Find<T>(Control root, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T found && (match == null || match(found)))
                    return found;
                var inner = Find(child, match);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        /// <summary>Clicks the button with the given text (accelerator '&amp;' ignored); false when the form has none.</summary>
        public static bool Click(Form form, string buttonText)
        {
            var button = Find<Button>(form, b => b.Text.Replace("&", "") == buttonText);
            button?.PerformClick();
            return button != null;
        }
    }
}
