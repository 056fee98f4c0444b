using EA;
using RAMIToolbox.Logic;
using RAMIToolbox.Model;
using RAMIToolbox.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Toolbox.Core.Interfaces;

namespace RAMIToolbox.BaseGUI
{
    /// <summary>
    /// Lets the user choose the model kinds (diagrams) to add to the layer package of a step's
    /// level. The window is modeless: the step-through keeps one open at a time.
    /// </summary>
    public partial class SelectModelKinds : Form
    {
        #region Private Fields

        private IToolboxInfo _toolbox;

        private Repository _repository
        {
            get { return _toolbox.AddIn.App.Repository; }
        }

        private TransformParams _levelLayer;

        /// <summary>
        /// The model kinds in the order of the list's items.
        /// </summary>
        private List<TransformModelKindParams> _modelKinds = new List<TransformModelKindParams>();

        #endregion

        /// <summary>
        /// True while the window is shown and not yet closed.
        /// </summary>
        public bool IsVisible
        {
            get { return !IsDisposed && Visible; }
        }

        #region Constructors

        public SelectModelKinds()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reads the step parameter "&lt;level&gt;&lt;layer&gt;", e.g. "wsf", optionally followed by
        /// model kinds, each "|&lt;diagram type&gt;;&lt;styleEx&gt;". Without kinds the layer's own
        /// diagram type "RAMI Layers::RAMI &lt;layer&gt;" is offered.
        /// </summary>
        public void initCreateDiagramWindow(string parameter, IToolboxInfo toolbox)
        {
            _toolbox = toolbox;
            string[] parts = parameter.Split('|');
            _levelLayer = new TransformParams(parts[0]);

            List<string> kinds = parts.Skip(1).ToList();
            if (kinds.Count == 0 && _levelLayer.Initialized)
                kinds.Add("RAMI Layers::RAMI " + _levelLayer.Viewpoint + ";");

            texbLevelLayer.Text = _levelLayer.Initialized ? _levelLayer.Level.ToUpper() + " / " + _levelLayer.Viewpoint : "";
            foreach (string item in kinds)
            {
                var kind = new TransformModelKindParams(item);
                if (!kind.Initialized) continue;
                _modelKinds.Add(kind);
                chlbModelKinds.Items.Add(diagramName(kind));
            }
        }

        /// <summary>
        /// A kind is listed by the name of its diagram type, e.g. "RAMI Function Layer".
        /// </summary>
        private static string diagramName(TransformModelKindParams kind)
        {
            int separator = kind.DestDiagramType.LastIndexOf("::", StringComparison.Ordinal);
            return separator < 0 ? kind.DestDiagramType : kind.DestDiagramType.Substring(separator + 2);
        }
        #endregion

        #region UI Events

        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (chlbModelKinds.CheckedItems.Count == 0)
            {
                MessageBox.Show(Resources.Message_NoDiagramToCreate);
                return;
            }

            Package layerPackage = _levelLayer.Initialized
                ? ModelElementLogic.FindViewInLevel(_repository, _toolbox, _levelLayer.Level, _levelLayer.Viewpoint)
                : null;
            if (layerPackage == null)
            {
                MessageBox.Show("Please first create suitable Model Structure!");
                return;
            }

            Diagram diagram = null;
            foreach (int index in chlbModelKinds.CheckedIndices)
            {
                var kind = _modelKinds[index];
                // A diagram of the kind that is already in the layer is reused, not added twice.
                diagram = ModelElementLogic.SelectOrCreateDiagram(layerPackage, diagramName(kind), false, kind.DestDiagramType)
                    ?? ModelElementLogic.CreateDiagram(layerPackage, diagramName(kind), kind.DestDiagramType, kind.DestDiagramStyleEx);
            }
            _repository.RefreshModelView(layerPackage.PackageID);
            _repository.OpenDiagram(diagram.DiagramID);

            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
