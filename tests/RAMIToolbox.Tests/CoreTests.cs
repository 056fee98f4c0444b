/*
 * Exercises the matrix and item-carrying logic directly against a two-level model: a station and
 * the control device below it. MatrixLogic adds, detects and removes a matrix on a diagram.
 * DBLogic then reports, through one message per diagram, where the selected element's diagram
 * object falls in that diagram's matrix. The item tests run ExecuteCommand with step keys and read
 * the resulting elements and trace connectors from the repository.
 */
using System.Collections.Generic;
using System.Linq;
using RAMIToolbox.Logic;
using Toolbox.Core.Logic;
using Xunit;

namespace RAMIToolbox.Tests
{
    /// <summary>
    /// The core as the add-in uses it: the matrix of a diagram and the
    /// carrying of items between a station and its control devices.
    /// </summary>
    public class CoreTests
    {
        private const string StationGuid = "{5A7E0000-0000-4000-8000-0000000000C4}";
        private const string DeviceGuid = "{5A7E0000-0000-4000-8000-0000000000C5}";
        /// <summary>
        /// Two configured levels: WS is the station and CD is the device nested in it, so items can
        /// move between them.
        /// </summary>
        private const string LevelSettings = "CW=null;EN=null;WU=null;WS=" + StationGuid + ";CD=" + DeviceGuid + ";DE=null;PR=null";
        private const string StationLayers = "RAMI 4.0/Station/Interoperability/";
        private const string DeviceLayers = "RAMI 4.0/Station/Control Device/Interoperability/";
        /// <summary>
        /// Weld has a fixed ElementID so that a DiagramObject can reference it; its position
        /// decides which matrix cell it falls in. Measure appears on no diagram.
        /// </summary>
        private const string Model = @"<Model><Package Name=""RAMI 4.0"">
  <Package Name=""Station"" Stereotype=""RAMI::WS"" PackageGUID=""" + StationGuid + @""">
    <Package Name=""Interoperability"" Stereotype=""RAMI::Interop Layers"">
      <Package Name=""Function Layer"" Stereotype=""view"">
        <Element Name=""Weld"" Type=""Activity"" Stereotype=""RAMI::Function"" ElementID=""20""/>
        <Diagram Name=""Functions"" Type=""RAMI Layers::RAMI Function Layer"">
          <DiagramObject ElementID=""20"" Position=""l=400;r=500;t=430;b=470;""/>
        </Diagram>
      </Package>
    </Package>
    <Package Name=""Control Device"" Stereotype=""RAMI::CD"" PackageGUID=""" + DeviceGuid + @""">
      <Package Name=""Interoperability"" Stereotype=""RAMI::Interop Layers"">
        <Package Name=""Function Layer"" Stereotype=""view"">
          <Element Name=""Measure"" Type=""Activity""/>
        </Package>
      </Package>
    </Package>
  </Package>
</Package></Model>";

        /// <summary>DBLogic.SearchMatrixLocation for the element: the text of the message it shows.</summary>
        private static string MatrixLocation(AddinHost host, string elementPath)
        {
            // Captures the text of whatever message box the search raises and clicks it away; the
            // result stays null if no message is shown.
            string text = null;
            Dialogs.Answer(f => (text = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));
            // The search works on the element selected in the tree.
            host.Select(elementPath);
            DBLogic.SearchMatrixLocation(host.Repository);
            return text;
        }

        [Fact]
        public void Matrix_IsCreatedFoundAndRemoved_AndDBLogicLocatesAnElementInIt()
        {
            using (var host = new AddinHost(Model))
            {
                var diagram = host.Diagram(StationLayers + "Function Layer/Functions");
                // No matrix is reported as an empty string, not null.
                Assert.Equal("", MatrixLogic.CheckForExistingMatrix(host.Repository, diagram.DiagramGUID));

                MatrixLogic.CreateMatrixInDiagram(host.Repository, diagram, "RAMIBusinessLayerMatrix");
                // Creating a matrix where one already exists replaces it instead of adding a
                // second set of columns and rows.
                MatrixLogic.CreateMatrixInDiagram(host.Repository, diagram, "RAMIFunctionLayerMatrix");

                // The second matrix replaced the first: one set of columns and rows.
                Assert.Equal("RAMIFunctionLayerMatrix", MatrixLogic.CheckForExistingMatrix(host.Repository, diagram.DiagramGUID));
                // The message names the two labels of the cell holding Weld's object, on separate
                // lines.
                Assert.Equal("Type / Maintenance Usage\nStation", MatrixLocation(host, StationLayers + "Function Layer/Weld"));

                MatrixLogic.RemoveExistingMatrixFromDiagram(host.Repository, diagram.DiagramID, diagram.DiagramGUID);
                Assert.Equal("", MatrixLogic.CheckForExistingMatrix(host.Repository, diagram.DiagramGUID));
                // After removal, the same element is reported as outside any matrix.
                Assert.Equal("Not in Matrix!", MatrixLocation(host, StationLayers + "Function Layer/Weld"));
            }
        }

        [Fact]
        public void DBLogic_LocatesTheElementOnEachDiagramInThatDiagramsMatrix()
        {
            // Model has a single "</Diagram>", so Replace adds exactly one Sketch diagram after
            // Functions, showing Weld at the same position.
            using (var host = new AddinHost(Model.Replace("</Diagram>", @"</Diagram>
        <Diagram Name=""Sketch"" Type=""RAMI Layers::RAMI Function Layer"">
          <DiagramObject ElementID=""20"" Position=""l=400;r=500;t=430;b=470;""/>
        </Diagram>")))
            {
                // Only Functions gets a matrix.
                MatrixLogic.CreateMatrixInDiagram(host.Repository, host.Diagram(StationLayers + "Function Layer/Functions"), "RAMIFunctionLayerMatrix");
                var messages = new List<string>();
                // Clicks OK on each message; the lambda returns true only once two messages have
                // been collected, one per diagram showing Weld.
                Dialogs.Answer(f =>
                {
                    var text = RuntimeDialogs.MessageText(f);
                    if (text == null)
                        return false;
                    messages.Add(text);
                    return Dialogs.Click(f, "OK") && messages.Count == 2;
                });
                host.Select(StationLayers + "Function Layer/Weld");

                DBLogic.SearchMatrixLocation(host.Repository);

                // The sketch has no matrix of its own.
                Assert.Equal(new[] { "Type / Maintenance Usage\nStation", "Not in Matrix!" }, messages);
                // An element on no diagram is in no matrix.
                Assert.Equal("Not in Matrix!", MatrixLocation(host, DeviceLayers + "Function Layer/Measure"));
            }
        }

        [Fact]
        public void AllocateAndRefine_CarryTheLayersItemsToTheNextLevelDownAndUp()
        {
            using (var host = new AddinHost(Model, ("LevelSettings", LevelSettings)))
            {
                var weld = host.Element(StationLayers + "Function Layer/Weld");

                host.Addin.ExecuteCommand("AllocateItems", "wsf");
                // A second allocation adds no duplicate: a single Weld is expected below.
                host.Addin.ExecuteCommand("AllocateItems", "wsf");
                // Control Device is the lowest configured level: nothing below it.
                host.Addin.ExecuteCommand("AllocateItems", "cdf");

                var allocated = host.Package(DeviceLayers + "Function Layer").Elements.Cast<EA.Element>().Where(e => e.Name == "Weld").ToList();
                Assert.Single(allocated);
                Assert.Equal(new[] { "Activity", "Function" }, new[] { allocated[0].Type, allocated[0].Stereotype });
                var trace = allocated[0].Connectors.Cast<EA.Connector>().Single();
                // The copy is the client and the original the supplier of a trace connector.
                Assert.Equal(new object[] { "trace", allocated[0].ElementID, weld.ElementID }, new object[] { trace.Stereotype, trace.ClientID, trace.SupplierID });

                host.Addin.ExecuteCommand("RefineItems", "cdf");

                // Refining carries Measure up to the station layer while Weld stays single. Names
                // are sorted because element order is not part of the check.
                Assert.Equal(new[] { "Measure", "Weld" }, host.Package(StationLayers + "Function Layer").Elements.Cast<EA.Element>().Select(e => e.Name).OrderBy(n => n));
            }
        }
    }
}
