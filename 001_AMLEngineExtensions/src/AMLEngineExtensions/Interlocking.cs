/*
 * Tests whether an internal element carries either interlocking group role, passing the matching
 * role class path from AutomationMLBaseRoleClassLib to the element's HasRole check.
 */
namespace AMLEngineExtensions
{
    public static class Interlocking
    {
        public static bool IsInterlockingSourceGroup(this CAEX_ClassModel.InternalElementType internalElement)
        {
            return internalElement.HasRole(AutomationMLBaseRoleClassLib.InterlockingSourceGroup);
        }

        public static bool IsInterlockingTargetGroup(this CAEX_ClassModel.InternalElementType internalElement)
        {
            return internalElement.HasRole(AutomationMLBaseRoleClassLib.InterlockingTargetGroup);
        }
    }
}
