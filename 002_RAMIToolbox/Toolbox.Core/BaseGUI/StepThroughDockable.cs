using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Toolbox.Core.Interfaces;

namespace Toolbox.Core.BaseGUI
{
    /// <summary>
    /// The step-through window: a list of steps read from a step file. A step with a command is a
    /// button that runs the command through the host; a step without one is a text line.
    /// The step file has this form (Command, Parameter, Level and Layer are optional):
    /// <code>
    /// &lt;StepThrough&gt;
    ///   &lt;Step Key="wsfDesc" Title="Model the functions of the station" Level="WS" Layer="Function Layer" /&gt;
    ///   &lt;Step Key="wsfGoTo" Title="Go to the function layer" Command="GoTo" Parameter="wsf" Level="WS" Layer="Function Layer" /&gt;
    /// &lt;/StepThrough&gt;
    /// </code>
    /// With a level/layer list, a step with Level and Layer is shown only when "Level,Layer" is in
    /// the list. The host decides whether a command step is shown (IsItemVisible) and enabled
    /// (IsItemEnabled). ChangeItemState marks the step with the given key.
    /// </summary>
    [ComVisible(true)]
    public class StepThroughDockable : UserControl, IStepThroughDockable
    {
        private class Step
        {
            internal string Key;
            internal string Title;
            internal string Command;
            internal string Parameter;
            internal string Level;
            internal string Layer;
            internal Control Control;
        }

        private readonly FlowLayoutPanel _panel;
        private readonly List<Step> _steps = new List<Step>();
        private string _markedKey = "";

        public IStepThroughDockableHost Host { get; set; }

        public StepThroughDockable()
        {
            _panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true
            };
            Controls.Add(_panel);
        }

        public void LoadSteps(string configPath, List<string> levelLayerPairs)
        {
            _steps.Clear();
            _panel.Controls.Clear();
            foreach (var element in XDocument.Load(configPath).Root.Elements("Step"))
            {
                var step = new Step
                {
                    Key = (string)element.Attribute("Key") ?? "",
                    Title = (string)element.Attribute("Title") ?? "",
                    Command = (string)element.Attribute("Command") ?? "",
                    Parameter = (string)element.Attribute("Parameter") ?? "",
                    Level = (string)element.Attribute("Level") ?? "",
                    Layer = (string)element.Attribute("Layer") ?? ""
                };
                // Steps of a level/layer pair that does not exist in the model are left out.
                if (levelLayerPairs != null && step.Level != "" && step.Layer != ""
                    && !levelLayerPairs.Contains(step.Level + "," + step.Layer))
                {
                    continue;
                }

                if (step.Command != "")
                {
                    var button = new Button { Text = step.Title, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
                    button.Click += (sender, args) => Host?.ExecuteCommand(step.Command, step.Parameter);
                    step.Control = button;
                }
                else
                {
                    step.Control = new Label { Text = step.Title, AutoSize = true };
                }
                step.Control.Name = step.Key;
                _steps.Add(step);
                _panel.Controls.Add(step.Control);
            }
            RefreshSteps();
        }

        public void ChangeItemState(string key)
        {
            _markedKey = key ?? "";
            RefreshSteps();
        }

        /// <summary>
        /// Key of the marked step, "" when none is marked.
        /// </summary>
        public string MarkedKey
        {
            get { return _steps.Any(s => s.Key == _markedKey) ? _markedKey : ""; }
        }

        private void RefreshSteps()
        {
            foreach (var step in _steps)
            {
                if (step.Command != "" && Host != null)
                {
                    step.Control.Visible = Host.IsItemVisible(step.Command);
                    step.Control.Enabled = Host.IsItemEnabled(step.Command);
                }
                var marked = step.Key == _markedKey;
                step.Control.Font = new Font(Font, marked ? FontStyle.Bold : FontStyle.Regular);
                step.Control.BackColor = marked ? SystemColors.Highlight : SystemColors.Control;
                step.Control.ForeColor = marked ? SystemColors.HighlightText : SystemColors.ControlText;
            }
        }
    }
}
