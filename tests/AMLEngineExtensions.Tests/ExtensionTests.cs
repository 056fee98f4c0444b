/*
 * Runs the AutomationML extension methods against Data/Extensions.aml: derivation checks between
 * classes, detection of facets, groups, interlocking groups and mirrors, mappings between internal
 * elements and system unit classes, and the CaexObjectComparer. The doc field is loaded again for
 * each test instance, so edits such as a changed role path or an added supported role class stay
 * within one test. Load is also used by ExternalDataReferenceTests. The comparer collects
 * differences in static state, so its test resets that state before and after use.
 */
using System;
using System.IO;
using System.Linq;

using CAEX_ClassModel;
using CAEX_ClassModel.AutomationMLObjects;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// Derivation checks, facets and interlocking groups, mappings and the
    /// comparer on Data/Extensions.aml.
    /// </summary>
    public class ExtensionTests
    {
        /// <summary>
        /// Resolves under Data next to the test assembly.
        /// </summary>
        internal static CAEXDocument Load(string name)
        {
            return CAEXDocument.LoadFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name));
        }

        private readonly CAEXDocument doc = Load("Extensions.aml");

        private T Find<T>(string path) where T : CAEXObject
        {
            // Gives null both when the path is not found and when the object found is not a T.
            return doc.CAEXFile.FindFastByPath(path) as T;
        }

        [Fact]
        public void DerivationFollowsBaseClassesAndShortParentReferences()
        {
            // Welder -> "Gripper" (its parent, by name) -> MyRoles/Robot -> Resource -> AutomationMLBaseRole
            Assert.True(doc.ClassIsDerivedFrom("MyRoles/Robot/Gripper/Welder", AutomationMLBaseRoleClassLib.AutomationMLBaseRole));
            // Derivation runs one way only: a base class is not derived from its own subclass.
            Assert.False(doc.ClassIsDerivedFrom("MyRoles/Robot", "MyRoles/Robot/Gripper"));
            // a reference without '/' counts only when it names the enclosing class
            Assert.False(doc.ClassIsDerivedFrom("MyRoles/Loose", "MyRoles/Robot"));
            // An unknown class on either side gives null, which is distinct from false.
            Assert.Null(doc.ClassIsDerivedFrom("MyRoles/Nothing", "MyRoles/Robot"));
            Assert.Null(doc.ClassIsDerivedFrom("MyRoles/Robot", "MyRoles/Nothing"));

            // Single requires exactly one RoleRequirements on Cell.
            var requirement = Find<InternalElementType>("Plant/Cell").RoleRequirements.Cast<RoleRequirementsType>().Single();
            Assert.True(requirement.IsDerivedFromRoleClass(AutomationMLBaseRoleClassLib.Resource));
            Assert.False(requirement.IsDerivedFromRoleClass(AutomationMLBaseRoleClassLib.Group));
            Assert.True(Find<RoleFamilyType>("MyRoles/Settings").IsPropertySetRoleClass());
            Assert.False(Find<RoleFamilyType>("MyRoles/Robot").IsPropertySetRoleClass());
        }

        [Fact]
        public void FacetsGroupsInterlockingGroupsAndMirrors()
        {
            var facet = Find<InternalElementType>("Plant/Cell/Facet1");
            Assert.True(facet.IsFacet);
            // Of the parent's interfaces, only "In" is not taken over by the facet.
            Assert.Equal(new[] { "In" }, facet.NotAssignedParentInterfaces().Select(i => i.Name()));
            // The facet's Speed attribute leads back to its source attribute, whose value is 1.5.
            Assert.Equal("1.5", facet.GetAttribute("Speed").SourceAttribute().Value);
            // the same-named attribute of a child that is no facet is no facet attribute
            Assert.Equal(new[] { facet.GetAttribute("Speed").Node }, Find<InternalElementType>("Plant/Cell").GetAttribute("Speed").FacetAttributes().Select(a => a.Node));

            var source = Find<InternalElementType>("Plant/Cell/SourceGroup");
            Assert.True(source.IsGroup);
            Assert.True(source.IsInterlockingSourceGroup());
            Assert.False(source.IsInterlockingTargetGroup());
            // One group is only an interlocking source and another only a target.
            Assert.True(Find<InternalElementType>("Plant/Cell/TargetGroup").IsInterlockingTargetGroup());

            // HasRole takes the exact path: a role derived from the source group role is not enough
            // here, while the role library's check follows the derivation.
            var safety = Find<InternalElementType>("Plant/Cell/SafetyGroup");
            Assert.False(safety.IsInterlockingSourceGroup());
            // The same element passes when its role requirement itself is asked, because that
            // check follows the derivation.
            Assert.True(safety.RoleRequirements.Cast<RoleRequirementsType>().Single().IsInterlockingSourceGroup());

            Assert.True(Find<InternalElementType>("Plant/Cell/Mirror").IsMirror);
            Assert.False(source.IsMirror);
        }

        [Fact]
        public void MappingsFindAncestorRolesAndPropertySets()
        {
            var cell = Find<InternalElementType>("Plant/Cell");
            var unit = Find<SystemUnitClassType>("Devices/RobotUnit");
            // Cell has no direct mapping to RobotUnit, so only the ancestor-role check below can
            // match.
            Assert.False(cell.InternalElementDirectlyMappsToSystemUnitClass(unit));

            SupportedRoleClassType supported;
            // The result 1 marks a match through an ancestor role; supported then holds the
            // matching supported role class of the unit.
            Assert.Equal(1, cell.InternalElementMappsToSystemUnitClassWithAncestorRole(unit, out supported));
            Assert.Equal("MyRoles/Robot", supported.RefRoleClassPath.Value);

            Assert.Equal("Props", unit.PropertySetAttributeMapping(unit.GetAttribute("Speed")).Name());
            // Speed and Weight both map to the same property set element "Props".
            Assert.Equal("Props", unit.PropertySetAttributeMapping(unit.GetAttribute("Weight")).Name());
            Assert.Equal(new[] { "Props" }, unit.GetAllPropertySetElementsDeep().Select(e => e.Name()));
            // A null attribute is refused with ArgumentNullException instead of giving false.
            Assert.Throws<ArgumentNullException>(() => cell.HasMappingToSystemUnitAttribute(null));

            // a required role class that can't be resolved gives -1 and no supported role
            cell.RoleRequirements[0].RefBaseRoleClassPath.Value = "MyRoles/Unknown";
            Assert.Equal(-1, cell.InternalElementMappsToSystemUnitClassWithAncestorRole(unit, out supported));
            Assert.Null(supported);
            // unless a later supported role class has exactly the required path
            unit.New_SupportedRoleClass("MyRoles/Unknown", false);
            // The results are -1 for an unresolved role, 0 for an exact path and 1 for an ancestor
            // role.
            Assert.Equal(0, cell.InternalElementMappsToSystemUnitClassWithAncestorRole(unit, out supported));
            Assert.Equal("MyRoles/Unknown", supported.RefRoleClassPath.Value);
        }

        [Fact]
        public void ComparerRecordsDifferencesUntilReset()
        {
            var cell = Find<InternalElementType>("Plant/Cell");
            var otherCell = Load("Extensions.aml").CAEXFile.FindFastByPath("Plant/Cell") as InternalElementType;
            // The recorded differences are static, so earlier comparisons have to be cleared
            // first.
            CaexObjectComparer.ResetComparerResult();
            Assert.Equal(CaexObjectComparerResult.IsEqual, cell.InternalElementEquals(otherCell, true));

            // Changing the other copy's Speed from its loaded value to "2" makes the cells differ.
            otherCell.GetAttribute("Speed").Value = "2";
            var result = cell.InternalElementEquals(otherCell, true);
            Assert.True(result.HasFlag(CaexObjectComparerResult.InternalElementDiff));
            // Each difference is a tuple whose Item1 is the differing object and whose Item3 holds
            // the combined flags.
            var difference = CaexObjectComparer.DifferentAttributeTypes().Single();
            Assert.Equal("Speed", difference.Item1.Name());
            Assert.Equal(CaexObjectComparerResult.AttributeDiff | CaexObjectComparerResult.AttributeValueDiff, difference.Item3);

            // a path difference is reported without the dictionary as well
            Assert.Equal(CaexObjectComparerResult.PathDiff, cell.CaexEquals(Find<InternalElementType>("Plant/Cell/Mirror"), false));

            // an interface with an additional attribute differs, and so does its element
            var thirdCell = Load("Extensions.aml").CAEXFile.FindFastByPath("Plant/Cell") as InternalElementType;
            // Adds one attribute to the first interface of a third copy, which is named "In".
            thirdCell.ExternalInterface.First.New_Attribute("Direction");
            Assert.True(cell.InternalElementEquals(thirdCell, true).HasFlag(CaexObjectComparerResult.InternalElementDiff));
            Assert.Equal("In", CaexObjectComparer.DifferentInterfaceClassTypes().Single().Item1.Name());

            CaexObjectComparer.ResetComparerResult();
            // After the reset, no differences remain.
            Assert.Empty(CaexObjectComparer.DifferentAttributeTypes());
        }
    }
}
