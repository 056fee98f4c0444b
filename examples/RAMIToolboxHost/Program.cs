/*
 * Runs the add-in from the command line. It parses the arguments after the model path into verb
 * actions, opens the model file in an EA.Repository, and raises the add-in's connect, technology,
 * post-initialize and file-open events. It then runs each action in turn, closes the model and
 * writes it back. Dialogs are answered by a 200 ms Windows Forms timer that fires AnswerDialog
 * whenever a message loop runs, such as a modal dialog's loop or the DoEvents loop of "wait". The
 * actions share static state: the repository, the add-in, the menu header, the queued answers and
 * the pending choices. Because of this, "choose" and "answer" must come before the action that
 * opens the dialog they are meant for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RAMIToolboxHost
{
    /// <summary>
    /// Does the host's part for the RAMI add-in: opens the model file in the EA stand-in, starts
    /// the add-in on it, does what the arguments ask as a user would, then closes the model and
    /// writes it back. The add-in's dialogs are shown; "answer" clicks a button in the next one.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Written to standard error when no model path is given or ParseActions rejects the
        /// actions; Main then returns 1 without opening anything.
        /// </summary>
        private const string Usage = @"usage: RAMIToolboxHost <model.xml> [action ...]
actions (a verb and its arguments, as separate arguments or as one):
  select <path>                          select a package, element or diagram (tree selection and context)
  menu                                   list the add-in menu with its enabled state
  click <caption>                        click a menu item
  step <command> [parameter]             run a step-through command
  newelement <package path> <name> <stereotype>   add an element to a package
  newdiagram <package path> <name> <type>         add a diagram to a package
  opendiagram <path>                     open a diagram
  tab <path>                             switch to the tab of an open diagram
  choose <item>                          tick that check box or option button, else pick that entry of a list or tree,
                                         else type it into the first editable text or combo box (give it before answer)
  answer <button>                        click that button in the next dialog the add-in shows (give it before the action)
  wait <milliseconds>                    keep the windows running for a while (for windows that are not modal)
paths are names from a root package separated by '/', e.g. ""RAMI 4.0/Station/Interoperability""";

        /// <summary>
        /// The number of arguments each verb takes. ParseActions uses the keys both to tell a verb
        /// from an argument and to stop collecting arguments early. "step" counts 2 even though its
        /// parameter may be left out.
        /// </summary>
        private static readonly Dictionary<string, int> Arity = new Dictionary<string, int>
        {
            { "select", 1 }, { "menu", 0 }, { "click", 1 }, { "step", 2 }, { "newelement", 3 }, { "newdiagram", 3 },
            { "opendiagram", 1 }, { "tab", 1 }, { "choose", 1 }, { "answer", 1 }, { "wait", 1 }
        };

        private static EA.Repository _repository;
        private static RAMIToolbox.Addin _addin;
        /// <summary>
        /// The header is set by "menu" or by the first "click" and reused by later clicks, so the
        /// header is fetched once.
        /// </summary>
        private static string _menuHeader;
        /// <summary>
        /// Each entry is a button caption followed by the choices given before it; AnswerDialog
        /// uses one entry per dialog, oldest first.
        /// </summary>
        private static readonly Queue<string[]> Answers = new Queue<string[]>();
        /// <summary>
        /// Holds the "choose" items given since the last "answer"; the next "answer" moves them
        /// into its queue entry.
        /// </summary>
        private static readonly List<string> Choices = new List<string>();
        /// <summary>
        /// The dialog last reported as waiting with nothing to answer. Later ticks skip it until an
        /// answer is queued, so the waiting message is printed only once.
        /// </summary>
        private static Form _waitingDialog;

        /// <summary>
        /// Windows Forms dialogs such as file dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            // Actions are parsed before the model is opened, so a bad command line leaves the
            // model file untouched.
            var actions = ParseActions(args.Skip(1));
            if (actions == null)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }

            // The host's installation holds the MDGTechnologies folder that Create Profile writes to (under Mono below the current folder).
            Directory.CreateDirectory(@"C:\Program Files (x86)\Sparx Systems\EA\MDGTechnologies".Replace('\\', Path.DirectorySeparatorChar));
            var modelPath = Path.GetFullPath(args[0]);
            _repository = new EA.Repository();
            _repository.OpenFile(modelPath);
            // This timer is message based. It never ticks in the plain loop below, only inside a
            // dialog's message loop or in DoEvents during "wait".
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) => AnswerDialog();
            timer.Start();

            // The host's start sequence.
            _addin = new RAMIToolbox.Addin();
            _addin.App = new EA.App(_repository);
            Console.WriteLine("EA_Connect: " + _addin.EA_Connect(_repository));
            // Only the file name of the returned technology path is printed. If the result is not
            // a string, "as" gives null and nothing follows the colon.
            Console.WriteLine("EA_OnInitializeTechnologies: " + Path.GetFileName(_addin.EA_OnInitializeTechnologies(_repository) as string));
            _addin.EA_OnPostInitialized(_repository);
            _addin.EA_FileOpen(_repository);
            Console.WriteLine("Model opened: " + modelPath);
            PrintMarkedStep();

            // Each action runs in its own try, so a failing action is printed and the later
            // actions still run.
            foreach (var action in actions)
            {
                Console.WriteLine("> " + string.Join(" ", action));
                try
                {
                    Run(action[0], action.Skip(1).ToArray());
                }
                catch (Exception exception)
                {
                    Console.WriteLine("  failed: " + exception.GetType().Name + ": " + exception.Message);
                }
            }

            // Shutdown runs in reverse of the start: the timer stops first, then the add-in's
            // close and disconnect events, and then the file is written.
            timer.Stop();
            _addin.EA_FileClose(_repository);
            _addin.EA_Disconnect();
            _repository.CloseFile();
            Console.WriteLine("Model written: " + modelPath);
            return 0;
        }

        /// <summary>
        /// Splits the arguments into actions: a verb followed by its arguments. "click About" as one
        /// argument is the same as "click" "About". The parameter of step may be left out.
        /// </summary>
        private static List<string[]> ParseActions(IEnumerable<string> args)
        {
            // The first pass splits an argument that begins with a verb and a space. Any other
            // argument stays whole, so "select" followed by "RAMI 4.0/Station" keeps the path as
            // one token.
            var tokens = new List<string>();
            foreach (var arg in args)
            {
                var space = arg.IndexOf(' ');
                // space > 0 leaves an argument that starts with a space whole. "click About"
                // becomes "click" and "About"; "step GoTo wsf" becomes "step", "GoTo" and "wsf".
                if (space > 0 && Arity.ContainsKey(arg.Substring(0, space)))
                {
                    tokens.Add(arg.Substring(0, space));
                    // "step GoTo wsf": the command has no spaces, the rest is its parameter.
                    tokens.AddRange(arg.StartsWith("step ")
                        ? arg.Substring(space + 1).Split(new[] { ' ' }, 2)
                        : new[] { arg.Substring(space + 1) });
                }
                else
                {
                    tokens.Add(arg);
                }
            }

            var actions = new List<string[]>();
            // The second pass groups the tokens; the first token and every token after a complete
            // action must be a verb, else the whole list is rejected.
            for (int i = 0; i < tokens.Count;)
            {
                if (!Arity.TryGetValue(tokens[i], out var arity))
                    return null;
                var action = new List<string> { tokens[i++] };
                // The first argument is always taken, even if it matches a verb, so "choose menu"
                // chooses "menu". Later arguments stop at a verb. For example, "step Next click
                // About" gives step "Next", then click "About".
                for (int n = 0; n < arity && i < tokens.Count && !(n > 0 && Arity.ContainsKey(tokens[i])); n++)
                    action.Add(tokens[i++]);
                // Too few arguments reject everything. The one exception is "step" with its
                // command alone; "step" with no command is still rejected.
                if (action.Count - 1 < arity && !(action[0] == "step" && action.Count == 2))
                    return null;
                actions.Add(action.ToArray());
            }
            return actions;
        }

        private static void Run(string verb, string[] args)
        {
            switch (verb)
            {
                case "select":
                    // A path that finds nothing throws here. Main catches it and prints "failed",
                    // and the selection stays as it was.
                    var item = Find(args[0]) ?? throw new ArgumentException("not found: " + args[0]);
                    _repository.SetTreeSelection(item);
                    _repository.SetContextObject(item);
                    Console.WriteLine("  selected " + item.GetType().Name);
                    break;
                case "menu":
                    // Called with an empty header, the add-in returns the menu header. Called
                    // again with that header, it returns the item captions, whose enabled state is
                    // then asked one by one.
                    _menuHeader = _addin.EA_GetMenuItems(_repository, "MainMenu", "") as string;
                    Console.WriteLine("  " + _menuHeader);
                    foreach (var caption in (string[])_addin.EA_GetMenuItems(_repository, "MainMenu", _menuHeader))
                    {
                        bool isEnabled = false, isChecked = false;
                        _addin.EA_GetMenuState(_repository, "MainMenu", _menuHeader, caption, ref isEnabled, ref isChecked);
                        Console.WriteLine("    " + caption + (isEnabled ? "" : "  (disabled)"));
                    }
                    break;
                case "click":
                    _menuHeader = _menuHeader ?? _addin.EA_GetMenuItems(_repository, "MainMenu", "") as string;
                    _addin.EA_MenuClick(_repository, "MainMenu", _menuHeader, args[0]);
                    break;
                case "step":
                    // A missing step parameter is passed as an empty string; the tree selection is
                    // printed afterwards because commands may change it.
                    _addin.ExecuteCommand(args[0], args.Length > 1 ? args[1] : "");
                    var selected = _repository.GetTreeSelectedPackage();
                    Console.WriteLine("  tree selection: " + (selected == null ? "none" : selected.Name));
                    break;
                case "newelement":
                    // The cast throws if the path names an element or diagram, and a path that
                    // finds nothing makes the later member access throw; Main catches either. The
                    // element is always created as a Class.
                    var owner = (EA.Package)Find(args[0]);
                    EA.Element element = owner.Elements.AddNew(args[1], "Class");
                    element.Stereotype = args[2];
                    element.Update();
                    owner.Elements.Refresh();
                    // The post-new-element event is raised after the element is saved, as the host
                    // would. The alias printed next is whatever the element has after the add-in
                    // handled the event.
                    _addin.EA_OnPostNewElement(_repository, new EA.EventProperties(new EA.EventProperty("ElementID", element.ElementID)));
                    Console.WriteLine("  element " + element.Name + " «" + element.Stereotype + "» alias '" + element.Alias + "'");
                    break;
                case "newdiagram":
                    var package = (EA.Package)Find(args[0]);
                    EA.Diagram newDiagram = package.Diagrams.AddNew(args[1], args[2]);
                    newDiagram.Update();
                    package.Diagrams.Refresh();
                    // The add-in's return value for the new diagram is printed, together with the
                    // step the step-through window marks afterwards.
                    Console.WriteLine("  handled: " + _addin.EA_OnPostNewDiagram(_repository, new EA.EventProperties(
                        new EA.EventProperty("DiagramID", newDiagram.DiagramID), new EA.EventProperty("PackageID", package.PackageID))));
                    PrintMarkedStep();
                    break;
                case "opendiagram":
                    var diagram = (EA.Diagram)Find(args[0]);
                    _repository.OpenDiagram(diagram.DiagramID);
                    // Unlike "tab", opening sets the diagram as context object before the
                    // post-open event.
                    _repository.SetContextObject(diagram);
                    _addin.EA_OnPostOpenDiagram(_repository, diagram.DiagramID);
                    PrintMarkedStep();
                    break;
                case "tab":
                    var tab = (EA.Diagram)Find(args[0]);
                    _repository.OpenDiagram(tab.DiagramID);
                    _addin.EA_OnTabChanged(_repository, tab.Name, tab.DiagramID);
                    PrintMarkedStep();
                    break;
                case "choose":
                    // Nothing is done yet; the item waits for the next "answer".
                    Choices.Add(args[0]);
                    break;
                case "answer":
                    // The button, then the choices given before it for the same dialog.
                    Answers.Enqueue(new[] { args[0] }.Concat(Choices).ToArray());
                    Choices.Clear();
                    break;
                case "wait":
                    // A non-numeric value makes int.Parse throw before any waiting. Meanwhile
                    // DoEvents lets the timer tick and keeps windows that are not modal working.
                    var until = DateTime.Now.AddMilliseconds(int.Parse(args[0]));
                    while (DateTime.Now < until)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs inside the message loop of a dialog: prints the dialog and clicks the next queued
        /// answer in it, if there is one.
        /// </summary>
        private static void AnswerDialog()
        {
            // A modal dialog first, else a window of its own that the add-in opened (not the step-through).
            var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible)
                         ?? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text != _addin.DockableTitle);
            // A dialog already reported as waiting is skipped only while no answer is queued; once
            // one is queued, the same dialog is answered.
            if (dialog == null || (dialog == _waitingDialog && Answers.Count == 0))
                return;
            Console.WriteLine("  dialog '" + dialog.Text + "': " + string.Join(" | ", Texts(dialog).Where(t => t != "")));
            if (Answers.Count == 0)
            {
                // As in the host, the dialog stays until the user answers it.
                Console.WriteLine("  dialog waits for the user (give \"answer <button>\" before the action)");
                _waitingDialog = dialog;
                return;
            }
            var answer = Answers.Dequeue();
            // Choices are applied before the button is clicked, so ticks and typed text are in
            // place when the dialog reads them.
            foreach (var choice in answer.Skip(1))
                Choose(dialog, choice);
            // Mnemonic ampersands are removed before comparing, so a button shown as "&OK" matches
            // "OK".
            var button = Controls(dialog).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer[0]);
            if (button != null)
            {
                Console.WriteLine("  clicked " + answer[0]);
                // Clicked after this tick, so that the timer also answers a dialog the click opens.
                dialog.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        button.PerformClick();
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine("  failed: " + exception.GetType().Name + ": " + exception.Message);
                    }
                }));
            }
            else
            {
                // Without a matching button, the dialog is closed and the answer is used up.
                Console.WriteLine("  no button '" + answer[0] + "', dialog closed");
                dialog.Close();
            }
        }

        /// <summary>
        /// Ticks the check box or option button with the given caption, else picks the entry with the
        /// given text in the first list, tree or combo box that has it, else types the text into the
        /// first editable text or combo box (the name box of a file dialog, the box of an InputBox).
        /// </summary>
        private static void Choose(Form dialog, string item)
        {
            // Controls are searched depth-first, and the first match of any kind wins and ends the
            // search.
            foreach (var control in Controls(dialog))
            {
                switch (control)
                {
                    case CheckBox box when Caption(box) == item:
                        box.Checked = true;
                        break;
                    case RadioButton option when Caption(option) == item:
                        option.Checked = true;
                        break;
                    // CheckedListBox derives from ListBox, so this case must come before the
                    // ListBox case; otherwise the entry would only be selected, not checked.
                    case CheckedListBox checkedList when checkedList.Items.Contains(item):
                        checkedList.SetItemChecked(checkedList.Items.IndexOf(item), true);
                        break;
                    case ListBox list when list.Items.Contains(item):
                        list.SelectedItem = item;
                        break;
                    case ComboBox combo when combo.Items.Contains(item):
                        combo.SelectedItem = item;
                        break;
                    case TreeView tree when AllNodes(tree.Nodes).Any(n => n.Text == item):
                        tree.SelectedNode = AllNodes(tree.Nodes).First(n => n.Text == item);
                        break;
                    default:
                        continue;
                }
                Console.WriteLine("  chose " + item);
                return;
            }
            // Typing is only a fallback when no control offers the item. It goes into the first
            // visible, enabled text box that is not read-only, or into a combo box that allows
            // typing.
            var editable = Controls(dialog).FirstOrDefault(c => c.Visible && c.Enabled
                && (c is TextBox text && !text.ReadOnly || c is ComboBox combo && combo.DropDownStyle != ComboBoxStyle.DropDownList));
            if (editable != null)
                editable.Text = item;
            Console.WriteLine(editable != null ? "  typed " + item : "  no entry '" + item + "'");
        }

        /// <summary>The caption of a check box or option button; one without text has it in the first cell of its table row.</summary>
        private static string Caption(ButtonBase box) =>
            box.Text != "" || !(box.Parent is TableLayoutPanel table) ? box.Text.Replace("&", "") : table.GetControlFromPosition(0, table.GetRow(box))?.Text;

        /// <summary>
        /// Yields each node before its children, so the first match is the highest one in tree
        /// order.
        /// </summary>
        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));

        /// <summary>
        /// Yields every descendant control, each one before its own children.
        /// </summary>
        private static IEnumerable<Control> Controls(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var inner in Controls(child))
                    yield return inner;
            }
        }

        /// <summary>The texts a dialog shows; Mono's message box keeps its text in a field of its own.</summary>
        private static IEnumerable<string> Texts(Form dialog) =>
            new[] { dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) as string ?? "" }
                .Concat(Controls(dialog).Where(c => c is Label || c is TextBox).Select(c => c.Text.Replace("\n", " ").Trim()));

        /// <summary>Prints the step the step-through window marks, if the window has one.</summary>
        private static void PrintMarkedStep()
        {
            // A window of any other type, or none, prints nothing.
            if (_addin.Dockable is Toolbox.Core.BaseGUI.StepThroughDockable dockable)
                Console.WriteLine("  step-through marks: '" + dockable.MarkedKey + "'");
        }

        /// <summary>The package, element or diagram at a path of names from a root package.</summary>
        private static object Find(string path)
        {
            // The first name is looked up among the root packages; a root that does not exist
            // leaves null, and the switch then returns null.
            var names = path.Split('/');
            object item = _repository.Models.Cast<EA.Package>().FirstOrDefault(p => p.Name == names[0]);
            foreach (var name in names.Skip(1))
            {
                switch (item)
                {
                    case EA.Package package:
                        // Inside a package, sub-packages are tried first, then elements, then
                        // diagrams; the first one with the name is taken, so a package shadows an
                        // element or diagram of the same name.
                        item = package.Packages.Cast<EA.Package>().FirstOrDefault(p => p.Name == name)
                               ?? package.Elements.Cast<EA.Element>().FirstOrDefault(e => e.Name == name)
                               ?? (object)package.Diagrams.Cast<EA.Diagram>().FirstOrDefault(d => d.Name == name);
                        break;
                    case EA.Element element:
                        item = element.Elements.Cast<EA.Element>().FirstOrDefault(e => e.Name == name)
                               ?? (object)element.Diagrams.Cast<EA.Diagram>().FirstOrDefault(d => d.Name == name);
                        break;
                    // A diagram, or a name not found, cannot hold further names, so a longer path
                    // gives null.
                    default:
                        return null;
                }
            }
            return item;
        }
    }
}
