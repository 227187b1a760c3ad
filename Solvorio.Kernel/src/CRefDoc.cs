/*
 * Stores directed links between two generic documents, each side with its own role string: Doc
 * with DocRole points at RefDoc with RefRole. CAbstractRefDoc holds the four link fields. CRefDoc
 * adds a factory, lookups that return either the link itself or the documents on one side of it,
 * and deletion. Every query merges numeric id conditions with role equality conditions through
 * Condition.Merge. Some methods open and close their own DBSession, while others take a session
 * from the caller.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using NHibernate;

namespace Solvorio.Kernel
{
    [DataElement(Singular = "مرتبط سازی اسناد", Plural = "مرتبط سازی اسناد")]
    public abstract class CAbstractRefDoc : CPersistable
    {
        [DataField(Display = "سند مرجع", Required = true, FormatString = "FarDate(Doc)")]
        public CGenericDoc RefDoc { get; set; }

        [DataField(Display = "نقش سند مرجع", Required = true)]
        public string RefRole { get; set; }

        [DataField(Display = "سند", Required = true, FormatString = "FarDate(Doc)")]
        public CGenericDoc Doc { get; set; }

        [DataField(Display = "نقش سند", Required = true)]
        public string DocRole { get; set; }
    }

    [DataElement(Singular = "مرتبط سازی اسناد", Plural = "مرتبط سازی اسناد")]
    public class CRefDoc : CAbstractRefDoc
    {

        public static CRefDoc NewRefDoc(string xDocRole, CGenericDoc xDoc, string xRefRole, CGenericDoc xRefDoc)
        {
            // The instance is created through Activator and then cast with "as", so
            // InitializeNewRefDoc runs only when the cast succeeds; otherwise null is returned.
            CRefDoc docR = Activator.CreateInstance(typeof(CRefDoc)) as CRefDoc;
            if (docR != null)
                docR.InitializeNewRefDoc(xDocRole, xDoc, xRefRole, xRefDoc);

            return docR;
        }

        /// <summary>
        /// Called only by NewRefDoc after construction; being protected and virtual, it lets a
        /// derived type add its own setup.
        /// </summary>
        protected virtual void InitializeNewRefDoc(string xDocRole, CGenericDoc xDoc, string xRefRole, CGenericDoc xRefDoc)
        {
            Doc = xDoc;
            RefDoc = xRefDoc;
            DocRole = xDocRole;
            RefRole = xRefRole;
        }

        /// <summary>
        /// گرفتن مرجع سند
        /// </summary>
        public static CRefDoc GetCRefDoc(int xDocID, string xDocRole, int xRefDocID, string xRefRole)
        {
            // Opens a private session and closes it in finally, even if the query throws; callers
            // that already have a session use the overload below.
            DBSession xDbs = new DBSession(false, true);
            try
            {
                return GetCRefDoc(xDbs.Session, xDocID, xDocRole, xRefDocID, xRefRole);
            }
            finally
            {
                xDbs.Close();
            }
        }

        public static CRefDoc GetCRefDoc(ISession dbs, int xDocID, string xDocRole, int xRefDocID, string xRefRole)
        {
            // This overload compares the bare properties Doc and RefDoc with the ids, without the
            // "{0}." alias used elsewhere, and matches both roles as well.
            return CRefDoc.Get<CRefDoc>(dbs, Condition.Merge(
                                Condition.MakeNumeric("Doc", xDocID, true),
                                Condition.MakeNumeric("RefDoc", xRefDocID, true),
                                Condition.Make("DocRole", xDocRole),
                                Condition.Make("RefRole", xRefRole)
                          ));
        }

        public static CGenericDoc GetDoc(string xDocRole, int xRefDocID, string xRefRole)
        {
            // Looks up a link whose RefDoc has the given id and returns its Doc side, or null when
            // no link matches.
            CRefDoc xRefDoc = CRefDoc.Get<CRefDoc>(Condition.Merge(
                                 Condition.MakeNumeric("{0}.RefDoc.ID", xRefDocID, true),
                                 Condition.Make("{0}.DocRole", xDocRole),
                                 Condition.Make("{0}.RefRole", xRefRole)
                            ));

            return (xRefDoc != null) ? xRefDoc.Doc : null;
        }

        public static CGenericDoc GetRefDoc(string xDocRole, int xDocID, string xRefRole)
        {
            // The query below is written by hand with the alias "ref", so the conditions use
            // "ref." instead of the "{0}." placeholder.
            string condition = Condition.Merge(
                                    Condition.MakeNumeric("ref.Doc", xDocID, true),
                                    Condition.Make("ref.DocRole", xDocRole),
                                    Condition.Make("ref.RefRole", xRefRole)
                               );

            return CRefDoc.GetX<CGenericDoc>("select ref.RefDoc from CRefDoc ref where " + condition);
        }

        /// <summary>
        /// گرفتن مرجع هایی که سند به آنها اشاره دارد
        /// xDocRole, xDoc, xRefRole, xRefDoc
        /// </summary>
        public static IList<CRefDoc> GetCRefDocList(string xDocRole, string xRefRole, int xDocID, int xRefDocID)
        {
            return CRefDoc.GetList<CRefDoc>(
                        Condition.Merge(
                            Condition.MakeNumeric("RefDoc.ID", xRefDocID, true),
                            Condition.MakeNumeric("Doc.ID", xDocID, true),
                            Condition.Make("DocRole", xDocRole),
                            Condition.Make("RefRole", xRefRole)
                        )
                   , false);
        }

        public static IList<CGenericDoc> GetDocList(string xDocRole, int xRefDocID, string xRefRole)
        {
            string condition = Condition.Merge(
                                     Condition.MakeNumeric("{0}.RefDoc.ID", xRefDocID, true),
                                     Condition.Make("{0}.DocRole", xDocRole),
                                     Condition.Make("{0}.RefRole", xRefRole)
                              );

            // Projects the Doc side of every matching link, giving the documents that point at the
            // given RefDoc.
            return CRefDoc.GetList<CGenericDoc, CRefDoc>(new QueryParam() { Select = "{0}.Doc", Condition = condition }, false);
        }

        public static IList<CGenericDoc> GetRefDocList(string xDocRole, int xDocID, string xRefRole)
        {
            string condition = Condition.Merge(
                                     Condition.MakeNumeric("{0}.Doc.ID", xDocID, true),
                                     Condition.Make("{0}.DocRole", xDocRole),
                                     Condition.Make("{0}.RefRole", xRefRole)
                              );

            // Projects the RefDoc side instead, giving the documents that the given Doc points at.
            return CRefDoc.GetList<CGenericDoc, CRefDoc>(new QueryParam() { Select = "{0}.RefDoc", Condition = condition }, false);
        }

        /// <summary>
        /// حذف ارجاع هایی که از سند به آن اشاره دارد
        /// </summary>
        /// <returns>برگشت صفر نداشته باشد چون ممکن است الگو باشد</returns>
        public static bool DeleteCRefDoc(DBSession xDbs, string xDocRole, int xDocID, string xRefRole, int xRefDocID = 0)
        {
            // With the default xRefDocID of 0, that 0 is still passed to MakeNumeric along with
            // the other conditions.
            IList<CRefDoc> xDocs = CRefDoc.GetList<CRefDoc>(
                            Condition.Merge(
                                Condition.MakeNumeric("Doc", xDocID, true),
                                Condition.Make("DocRole", xDocRole),
                                Condition.Make("RefRole", xRefRole),
                                Condition.MakeNumeric("RefDoc", xRefDocID, true)
                            )
                        , false);

            // Returns false when the query found no links; otherwise it returns true after
            // deleting them.
            if (xDocs != null && xDocs.Count == 0)
                return false;


            // Each link is deleted within the caller's xDbs and nothing is committed here, so the
            // caller decides when to commit.
            foreach (CRefDoc docR in xDocs)
                docR.Delete(xDbs);

            return true;
        }

        /// <summary>
        /// Uses a private session with xRefDocID left at 0 and commits it. The inner result is
        /// discarded, so this returns true even when no link matched.
        /// </summary>
        public static bool DeleteCRefDoc(string xDocRole, int xDocID, string xRefRole)
        {
            DBSession dbs = new DBSession(false, true);
            try
            {
                CRefDoc.DeleteCRefDoc(dbs, xDocRole, xDocID, xRefRole);
                dbs.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is thrown again as a plain Exception that carries only the original
                // message, not its type or inner exception.
                throw new Exception(ex.Message);
            }
            finally
            {
                dbs.Close();
            }
        }
    }
}
