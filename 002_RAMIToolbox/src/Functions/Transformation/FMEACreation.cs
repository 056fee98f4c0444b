/*
 * Builds an FMEA composite diagram for a selected Effect element and lays out its linked elements
 * on it. Starting from the Effect, it follows FMEA_flow connectors to Failure Modes, then from the
 * last Failure Mode found to Causes, placing each one 200 further right on the first row. From the
 * last element reached, it places Countermeasures on the first row, and Resources and Parts (with
 * their parents) on a second row 150 lower. The local element, x and y act as a cursor shared by
 * the three loops, so their order decides both what is walked and where boxes land.
 */
using EA;
using System.Windows.Forms;
using RAMIToolbox.Logic;

namespace RAMIToolbox.Functions.Transformation
{
    internal static class FMEACreation
    {

        public static void CreateFMEADiagram(Repository Repository)
        {
            // Nothing happens when the context item is not an element; the message below appears
            // only for an element that is not an Effect.
            if (Repository.GetContextItemType() == ObjectType.otElement)
            {
                Element element = Repository.GetContextObject();
                if (element.Stereotype == "Effect")
                {
                    Diagram composite = element.Diagrams.AddNew(element.Name, "RAMI Diagrams::RAMI FMEA");
                    composite.Update();
                    element.SetCompositeDiagram(composite.DiagramGUID);
                    element.Update();
                    int x = 80;
                    int y = 30;
                    // The Effect gets a 100 by 100 box at l=80,r=180,t=30,b=130, and later boxes
                    // use the same size.
                    string coords =string.Format("l={0};r={1};t={2};b={3};",x,x+100,y,y+100);
                    var diagOut = composite.DiagramObjects.AddNew(coords, "");
                    diagOut.ElementID = element.ElementID;
                    diagOut.Update();
                    //Effect->Failure Mode Connection dynamic
                    foreach (Connector item in element.Connectors)
                    {
                        if (item.Stereotype == "FMEA_flow")
                        {
                            // ClientID gives the element at the client end of the flow connector,
                            // and only Failure Modes found there are drawn.
                            Element EffectTo = Repository.GetElementByID(item.ClientID);
                            if (EffectTo.Stereotype == "Failure Mode")
                            {
                                x = x + 200;
                                coords = string.Format("l={0};r={1};t={2};b={3};", x, x + 100, y, y + 100);
                                var diagCons = composite.DiagramObjects.AddNew(coords, "");
                                diagCons.ElementID = EffectTo.ElementID;
                                diagCons.Update();
                                // The foreach took the Effect's connector collection once, so
                                // reassigning element does not change what this loop walks; after
                                // the loop, element is the last Failure Mode found, or the Effect
                                // if there is none.
                                element = EffectTo;
                            }
                        }
                    }
                    //Cause->Failure Mode Connection dynamic
                    foreach (Connector item in element.Connectors)
                    {
                        if (item.Stereotype == "FMEA_flow")
                        {
                            Element ModeTo = Repository.GetElementByID(item.ClientID);
                            if (ModeTo.Stereotype == "Cause")
                            {
                                // With one Failure Mode and one Cause, x goes 80, 280, 480, so the
                                // three boxes sit at l=80, 280 and 480 on the first row.
                                x = x + 200;
                                coords = string.Format("l={0};r={1};t={2};b={3};", x, x + 100, y, y + 100);
                                var diagCons1 = composite.DiagramObjects.AddNew(coords, "");
                                diagCons1.ElementID = ModeTo.ElementID;
                                diagCons1.Update();
                                element = ModeTo;
                            }
                        }
                    }
                    // Resets the cursor for the second row to x=150, y=180, giving boxes
                    // t=180,b=280; the countermeasure step subtracts 150 from y to reach the first
                    // row again.
                    x = 80+70;
                    y = y + 150;
                    //Failure Mode->Countermeasure Connection dynamic
                    foreach (Connector item in element.Connectors)
                    {
                        if (item.Stereotype == "FMEA_countermeasure")
                        {
                            Element ModeTo = Repository.GetElementByID(item.ClientID);
                            if (ModeTo.Stereotype == "Countermeasure")
                            {
                                // Countermeasures go on the first row, 250 right of x; each one
                                // moves x on by 150, so the next one gets its own box.
                                coords = string.Format("l={0};r={1};t={2};b={3};", x + 250, x + 350, y - 150, y - 50);
                                var diagCons1 = composite.DiagramObjects.AddNew(coords, "");
                                diagCons1.ElementID = ModeTo.ElementID;
                                diagCons1.Update();
                                // With x=150, the first Countermeasure gets l=400,r=500,t=30,b=130
                                // and x becomes 300.
                                x = x + 150;
                                element = ModeTo;
                            }
                        }
                        if (item.Stereotype == "FMEA_connection")
                        {
                            // This connector is read from the supplier end, unlike the flow and
                            // countermeasure connectors, which use the client end.
                            Element connectionDest = Repository.GetElementByID(item.SupplierID);
                            if (connectionDest.Stereotype == "Resource")
                            {
                                // x moves on by 150 before placing, so a first Resource after the
                                // reset lands at l=300,r=400,t=180,b=280.
                                x = x + 150;
                                coords = string.Format("l={0};r={1};t={2};b={3};", x, x + 100, y, y + 100);
                                var diagCons1 = composite.DiagramObjects.AddNew(coords, "");
                                diagCons1.ElementID = connectionDest.ElementID;
                                diagCons1.Update();
                            }
                            if (connectionDest.Type == "Part")
                            {
                                bool partAlreadyInDiagram = false;
                                foreach (EA.DiagramObject item2 in composite.DiagramObjects)
                                {
                                    // The Part is added with an empty position string once for
                                    // each diagram object whose element is its parent, and x does
                                    // not move.
                                    if (Repository.GetElementByID(item2.ElementID).ElementID == connectionDest.ParentID)
                                    {
                                        var diagConsParent = composite.DiagramObjects.AddNew("", "");
                                        diagConsParent.ElementID = connectionDest.ElementID;
                                        diagConsParent.Update();
                                        partAlreadyInDiagram = true;
                                    }
                                }
                                if (!partAlreadyInDiagram)
                                {
                                    // A failure while placing the parent is swallowed, so the Part
                                    // itself is still added below with an empty position string.
                                    try
                                    {
                                        x = x + 150;
                                        coords = string.Format("l={0};r={1};t={2};b={3};", x, x + 100, y, y + 100);
                                        EA.DiagramObject diagConsParent = composite.DiagramObjects.AddNew(coords, "");
                                        diagConsParent.ElementID = connectionDest.ParentID;
                                        diagConsParent.Update();
                                    }
                                    catch (System.Exception)
                                    { }
                                    var diagCons1 = composite.DiagramObjects.AddNew("", "");
                                    diagCons1.ElementID = connectionDest.ElementID;
                                    diagCons1.Update();
                                }
                            }
                        }
                    }
                    Repository.OpenDiagram(composite.DiagramID);
                    return;
                }
                else
                {
                    MessageBox.Show("Choose an Effect");
                }
            }
            return;
        }
    }
}
