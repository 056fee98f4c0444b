namespace AMLEngineExtensions
{
    using System.Collections.Generic;
    using System.Linq;

    using CAEX_ClassModel;
    using static CAEX_ClassModel.CAEXFileType;

    /// <summary>
    /// Extension methods for specific CAEX elements such as libraries, instance hierarchies and revisions.
    /// </summary>
    public static class SpecificExtensions
    {
        /// <summary>
        /// Return all RoleClassLibs of a <see cref="MemberElement_RoleClassLib"/>.
        /// </summary>
        /// <param name="obj">The element that holds references to all RoleClassLibs.</param>
        /// <returns>Depending on <c>obj</c> the return value is non-empty or an empty, but non-<c>null</c> list.</returns>
        public static IEnumerable<RoleClassLibType> All(this MemberElement_RoleClassLib obj)
        {
            return obj.Cast<RoleClassLibType>();
        }

        /// <summary>
        /// Return all SystemUnitClassLibs of a <see cref="MemberElement_SystemUnitClassLib"/>.
        /// </summary>
        /// <param name="obj">The element that holds references to all SystemUnitClassLibs.</param>
        /// <returns>Depending on <c>obj</c> the return value is non-empty or an empty, but non-<c>null</c> list.</returns>
        public static IEnumerable<SystemUnitClassLibType> All(this MemberElement_SystemUnitClassLib obj)
        {
            return obj.Cast<SystemUnitClassLibType>();
        }

        /// <summary>
        /// Return all InterfaceClassLibs of a <see cref="MemberElement_InterfaceClassLib"/>.
        /// </summary>
        /// <param name="obj">The element that holds references to all InterfaceClassLibs.</param>
        /// <returns>Depending on <c>obj</c> the return value is non-empty or an empty, but non-<c>null</c> list.</returns>
        public static IEnumerable<InterfaceClassLibType> All(this MemberElement_InterfaceClassLib obj)
        {
            return obj.Cast<InterfaceClassLibType>();
        }

        /// <summary>
        /// Return all References of a <see cref="MemberElement_ExternalReference "/>.
        /// </summary>
        /// <param name="obj">The element that holds references to all ExternalReferences.</param>
        /// <returns>Depending on <c>obj</c> the return value is non-empty or an empty, but non-<c>null</c> list.</returns>
        public static IEnumerable<ExternalReferenceType> All(this MemberElement_ExternalReference obj)
        {
            return obj.Cast<ExternalReferenceType>();
        }

        /// <summary>
        /// Add a new <see cref="InstanceHierarchyType"/> with correct position.
        /// </summary>
        /// <param name="instanceHierarchy">The node containing the element member.</param>
        /// <returns>Returns the new instance with correct position.
        /// </returns>
        public static InstanceHierarchyType AppendCorrect(this MemberElement_InstanceHierarchy instanceHierarchy)
        {
            // The new node is always created through Append and then moved, so the wrapper stays
            // bound to the same XML node whichever branch places it.
            InstanceHierarchyType newInstanceHierarchy;
            if (instanceHierarchy.Exists)
            {
                var last = instanceHierarchy.Last.Node;

                // insert as next element... might be incorrect (if follower is InterfaceClassLib, ...
                // but this can be easily detected&fixed with ComplianceCheck
                newInstanceHierarchy = instanceHierarchy.Append();
                // Moving the node directly after the current last hierarchy keeps all
                // InstanceHierarchy elements together; an element of another kind that followed
                // the last one stays after the new one.
                last.ParentNode.InsertAfter(newInstanceHierarchy.Node, last);
            }
            else
            {
                // To append first, we need either a child or have to be sure that there are no other
                // elements that should come first (Preceding e.g. RoleClassLib or SystemUnitClassLib)
                newInstanceHierarchy = instanceHierarchy.Append();
                // The parent of the freshly appended node is the element that holds the libraries,
                // so the lookups below search its direct children only.
                var parent = newInstanceHierarchy.Node.ParentNode;
                // The first library found by this chain marks the insertion point:
                // InterfaceClassLib before RoleClassLib before SystemUnitClassLib, so the new
                // hierarchy lands ahead of every library kind present.
                var node = parent.SelectSingleNode("InterfaceClassLib");
                if (node == null)
                {
                    node = parent.SelectSingleNode("RoleClassLib");
                    if (node == null)
                    {
                        node = parent.SelectSingleNode("SystemUnitClassLib");
                    }
                }

                // With no library children at all, appending at the end is the only placement
                // left, which is where Append already put the node; AppendChild on an existing
                // child just moves it to the end again.
                if (node != null)
                {
                    parent.InsertBefore(newInstanceHierarchy.Node, node);
                }
                else
                {
                    parent.AppendChild(newInstanceHierarchy.Node);
                }
            }

            return newInstanceHierarchy;
        }

        /// <summary>
        /// Returns the name of the author as <c>string</c> value. If not existing returns an empty <c>string</c>.
        /// </summary>
        /// <param name="revision">The revision element specifying the current version.</param>
        /// <returns>The current name of the author; return empty <c>string</c> when not set.</returns>
        public static string GetAuthorName(this RevisionType revision)
        {
            // Absent elements yield an empty string rather than null, so callers cannot tell a
            // missing author from an empty one.
            if (revision.AuthorName.Exists == false)
            {
                return string.Empty;
            }

            // Only the first AuthorName element is read; any further ones are ignored.
            return revision.AuthorName.First.Value;
        }

        /// <summary>
        /// Returns a comment to the new version.
        /// </summary>
        /// <param name="revision">The revision element specifying the current version.</param>
        /// <returns>Returns the current comment set in the revision element or an empty 
        /// <c>string</c> when not set.</returns>
        public static string GetComment(this RevisionType revision)
        {
            if (revision.Comment.Exists == false)
            {
                return string.Empty;
            }

            return revision.Comment.First.Value;
        }

        /// <summary>
        /// Returns the version number of a new version.
        /// </summary>
        /// <param name="revision">The revision element specifying the current version.</param>
        /// <returns>Returns the current version set in the revision element or an empty 
        /// <c>string</c> when not set.</returns>
        public static string GetNewVersion(this RevisionType revision)
        {
            if (revision.NewVersion.Exists == false)
            {
                return string.Empty;
            }

            return revision.NewVersion.First.Value;
        }

        /// <summary>
        /// Returns the version number of an altered version.
        /// </summary>
        /// <param name="revision">The revision element specifying the current version.</param>
        /// <returns>Returns the current version set in the revision element or an empty 
        /// <c>string</c> when not set.</returns>
        public static string GetOldVersion(this RevisionType revision)
        {
            if (revision.OldVersion.Exists == false)
            {
                return string.Empty;
            }

            return revision.OldVersion.First.Value;
        }

        /// <summary>
        /// Returns the date of a new version.
        /// </summary>
        /// <param name="revision">The revision element specifying the current version.</param>
        /// <returns>Returns the current version DateTime value  when not set throws an exception.</returns>
        public static System.DateTime GetRevisionDate(this RevisionType revision)
        {
            // Unlike the other getters, a missing RevisionDate is treated as an error rather than
            // mapped to a default value.
            if (revision.RevisionDate.Exists == false)
            {
                throw new System.ArgumentException("The mandatory element RevisionDate is missing");
            }

            // The true argument is passed to GetDateTime when converting the stored value to a
            // System.DateTime.
            return revision.RevisionDate.First.Value.GetDateTime(true);
        }

        /// <summary>
        /// Return the value of old version.
        /// </summary>
        /// <param name="obj">Revision old version, may not exist be just created.</param>
        /// <returns>Depending on <paramref name="obj"/> the return value is empty or not.</returns>
        public static string GetValue(this RevisionType.MemberElement_OldVersion obj)
        {
            if (obj.Exists)
            {
                return obj.First.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Return the new version value
        /// </summary>
        /// <param name="obj">Revision new version, may not exist be just created.</param>
        /// <returns>Depending on <paramref name="obj"/> the return value is empty or not.</returns>
        public static string GetValue(this RevisionType.MemberElement_NewVersion obj)
        {
            if (obj.Exists)
            {
                return obj.First.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Return the comment value.
        /// </summary>
        /// <param name="obj">Revision comment, may not exist be just created.</param>
        /// <returns>Depending on <paramref name="obj"/> the return value is empty or not.</returns>
        public static string GetValue(this RevisionType.MemberElement_Comment obj)
        {
            if (obj.Exists)
            {
                return obj.First.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Inserts new Revision element with given values. 
        /// </summary>
        /// <param name="obj">The object the revision is added to.</param>
        /// <param name="dateTime">The revision date with TimeZone offset and daylight saving.</param>
        /// <param name="authorName">Name of the author.</param>
        /// <param name="asFirst">If <c>true</c> the revision will be added as first element, 
        /// else as last element. Default to <c>true</c></param>
        /// <returns>The new revision element.</returns>
        public static RevisionType New_Revision(this CAEXBasicObject obj, System.DateTime dateTime, string authorName, bool asFirst = true)
        {
            // The System.DateTime is wrapped in the Altova date type so the overload taking that
            // type creates the element; asFirst is passed through unchanged.
            return obj.New_Revision(new Altova.Types.DateTime(dateTime), authorName, asFirst);
        }

        /// <summary>
        /// Set the name of the author.
        /// </summary>
        /// <param name="revision">The revision element specifying current version</param>
        /// <param name="s">The string containing the author's name.</param>
        public static void SetAuthorName(this RevisionType revision, string s)
        {
            // Assumes AuthorName already exists; First is read without an Exists check, unlike the
            // setters below.
            revision.AuthorName.First.Value = s;
        }

        /// <summary>
        /// Set the comment for the new revision.
        /// </summary>
        /// <param name="revision">The revision element specifying current version.</param>
        /// <param name="s">Comment about the new version.</param>
        public static void SetComment(this RevisionType revision, string s)
        {
            // Creates the Comment element on first use and overwrites the first one afterwards, so
            // repeated calls never add a second Comment.
            if (revision.Comment.Exists == false)
            {
                revision.New_Comment().Value = s;
            }
            else
            {
                revision.Comment.First.Value = s;
            }
        }

        /// <summary>
        /// Set the version of a new revision element.
        /// </summary>
        /// <param name="revision">The revision element specifying current version.</param>
        /// <param name="s">Version number of the new revision element.</param>
        public static void SetNewVersion(this RevisionType revision, string s)
        {
            if (revision.NewVersion.Exists == false)
            {
                revision.New_NewVersion().Value = s;
            }
            else
            {
                revision.NewVersion.First.Value = s;
            }
        }

        /// <summary>
        /// Set the version of an existing revision that has been altered with this revision.
        /// </summary>
        /// <param name="revision">The revision element specifying current version.</param>
        /// <param name="s">Version number of an existing revision.</param>
        public static void SetOldVersion(this RevisionType revision, string s)
        {
            if (revision.OldVersion.Exists == false)
            {
                revision.New_OldVersion().Value = s;
            }
            else
            {
                revision.OldVersion.First.Value = s;
            }
        }

        /// <summary>
        /// Set a revision date.
        /// </summary>
        /// <param name="revision">The revision element specifying current version.</param>
        /// <param name="revDate">Date of the current version.</param>
        public static void SetRevisionDate(this RevisionType revision, System.DateTime revDate)
        {
            // Like SetAuthorName, this writes into the first existing RevisionDate without
            // creating one.
            revision.RevisionDate.First.Value = new Altova.Types.DateTime(revDate);
        }

        /// <summary>
        /// Set/Create the value of the old version.
        /// </summary>
        /// <param name="obj">Revision old version, maybe not existing.</param>
        /// <param name="value">New value for the old version.</param>
        public static void SetValue(this RevisionType.MemberElement_OldVersion obj, string value)
        {
            if (obj.Exists)
            {
                obj.First.Value = value;
            }
            else
            {
                // Append creates the element only when none exists, so at most one value element
                // is produced by this setter.
                obj.Append().Value = value;
            }
        }

        /// <summary>
        /// Set/Create the value of the new version.
        /// </summary>
        /// <param name="obj">Revision new version, maybe not existing.</param>
        /// <param name="value">New value for the new version.</param>
        public static void SetValue(this RevisionType.MemberElement_NewVersion obj, string value)
        {
            if (obj.Exists)
            {
                obj.First.Value = value;
            }
            else
            {
                obj.Append().Value = value;
            }
        }

        /// <summary>
        /// Set/Create the value of the comment.
        /// </summary>
        /// <param name="obj">Revision comment, maybe not existing.</param>
        /// <param name="value">New value for the comment.</param>
        public static void SetValue(this RevisionType.MemberElement_Comment obj, string value)
        {
            if (obj.Exists)
            {
                obj.First.Value = value;
            }
            else
            {
                obj.Append().Value = value;
            }
        }
    }
}
