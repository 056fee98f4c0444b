/*
 * Decides whether a CAEX class derives from another by following RefBaseClassPath references
 * through the owning document. The two path-based overloads resolve their classes with
 * FindFastByPath and return null when a document or class is not found. Otherwise they hand off to
 * the CAEXObject overload, which compares paths and recurses one base class at a time. True means
 * a match was reached, false means the chain ended or broke, and null means the search could not
 * start.
 */
using CAEX_ClassModel;
using System;
using System.Linq;

namespace AMLEngineExtensions
{
    public static class ExternalReferenceDocumentExtensions
    {
        public static bool? ClassIsDerivedFrom(this IClassWithBaseClassReference classWithReference, string baseClassPath)
        {
            var doc = CAEX_ClassModel.CAEXDocument.CaexDocument(((CAEXBasicObject)classWithReference).Node.OwnerDocument);
            if (doc == null)
                return null;

            var baseClass = doc.CAEXFile.FindFastByPath(baseClassPath, true);
            if (baseClass == null)
                return null;

            return classWithReference.ClassIsDerivedFrom(baseClass);
        }

        public static bool? ClassIsDerivedFrom(this CAEX_ClassModel.CAEXDocument document, string classPath, string baseClassPath)
        {
            var roleClass = document.CAEXFile.FindFastByPath(classPath, true);
            if (roleClass == null)
                return null;

            return ((IClassWithBaseClassReference)roleClass).ClassIsDerivedFrom(baseClassPath);
        }

        public static bool? ClassIsDerivedFrom(this IClassWithBaseClassReference classWithReference, CAEXObject baseClass)
        {
            var doc = CAEX_ClassModel.CAEXDocument.CaexDocument(((CAEXBasicObject)classWithReference).Node.OwnerDocument);
            if (doc == null)
                return null;

            var baseClassPath = baseClass.CAEXPath();
            // A class without a RefBaseClassPath gets an empty name here, and the next check
            // returns false for it.
            var baseClassName = classWithReference.GetRefBaseClassPath.Exists() ? classWithReference.GetRefBaseClassPath.Value : "";

            if (baseClassName == baseClassPath) return true;
            if (string.IsNullOrEmpty(baseClassName)) return false;

            CAEXObject newBaseClass;
            // A base reference without a slash is read as the name of the element directly
            // containing this class. For example, RefBaseClassPath "Parent" succeeds only if the
            // parent element is named "Parent"; any other name gives false.
            if (!baseClassName.Contains('/'))
            {
                var parentClass = ((CAEXObject)classWithReference).GetParent<CAEXObject>();
                if (parentClass == null || !parentClass.Name.Exists() || parentClass.Name.Value != baseClassName)
                {
                    return false;
                }

                newBaseClass = parentClass;
            }
            else
            {
                newBaseClass = doc.CAEXFile.FindFastByPath(baseClassName, true);
            }
            if (newBaseClass == null)
                return false;

            if (baseClass.CAEXPath().Equals(newBaseClass.CAEXPath())) return true;

            // The resolved base becomes the new starting class, so each call moves one step up the
            // chain. The walk stops at a match, an empty reference or a path that cannot be
            // resolved.
            return ((IClassWithBaseClassReference)newBaseClass).ClassIsDerivedFrom(baseClass);            
        }
    }
}
