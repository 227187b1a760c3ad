/*
 * Supplies the tree factory for receipt subjects: titles, permission checks for merging and
 * inserting, creation of leaves and groups, merging one subject into another, and the review view.
 * Callers use a single lazily created instance obtained from Instance. Merge rewrites every
 * referencing row inside one SQL transaction before removing the source subject. GetView builds a
 * master listing plus one detail tab per enabled account type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SqlServer;
using System.Linq;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Resource;
using Solvorio.AccessControl;
namespace Solvorio.Treasury {

    public class CRcvSubjectFactory : CTreeFactory<CRcvSbj> {

        private static CRcvSubjectFactory _instance = null;

        public override string BizTitle { get { return "موضوع دريافت".Translate(); } }

        public override string BizPluralTitle { get { return "موضوعات دريافت".Translate(); } }

        public override string NodeTitle { get { return "گروه {0}".Translate(BizTitle); } }

        public override string System { get { return "TREASURY"; } }

        public override bool UseCode { get { return false; } }

        public override bool AllowMerge { get { return AccessMgr.Instance().IsPermitted("MERGE_RCVSBJ"); } }
        public override bool AllowInsert { get { return AccessMgr.Instance().IsPermitted("DEFINE_RCVSBJ"); } }

        /// <summary>
        /// Creates the shared instance on the first call and reuses it afterwards.
        /// </summary>
        public static CRcvSubjectFactory Instance() { return _instance ?? (_instance = new CRcvSubjectFactory()); }
        public override IList GetAccessControlNodeList() { return GetTreeList(null, true) as IList; }
        public override bool AssignNewCode { get { return false; } }
        public override CRcvSbj NewLeaf(object param, DBSession dbs) { return CRcvSbj.New((CRcvSbj)param, true, dbs); }
        public override CRcvSbj NewNode(object param, DBSession dbs) { return CRcvSbj.New((CRcvSbj)param, false, dbs); }
        public override void Test() { }
        //'/////////////////////////////////////
        public override void Merge(ITreeNode src, ITreeNode dst, object param = null) {
            // The optional param is the text appended, after a space, to the Comments of moved
            // item rows.
            string comments = Convert.ToString(param);
            SFKey[] invalidForignKeys = DBOpr.GetPKeys(HBFactory.Instance().Database, "RcvSbj");
            SqlConnection cm = new SqlConnection(HBFactory.Instance().ConnectionString(HBFactory.Instance().Database));
            cm.Open();
            SqlTransaction trans = cm.BeginTransaction();
            SqlCommand cmd = cm.CreateCommand();
            cmd.Transaction = trans;
            cmd.Parameters.AddWithValue("@comments", " " + comments);
            try {
                // Each key names a table and column that refer to subject rows; every row pointing
                // at src is moved to dst.
                foreach (var fKey in invalidForignKeys) {
                    bool useComment = false;
                    try {
                        // This probe checks whether the table answers a select on an id column. If
                        // it does, useComment becomes true, and a failing update is then rethrown,
                        // aborting the whole merge.
                        cmd.CommandText = "select count(id) from " + fKey.table + " where id = -1";
                        cmd.ExecuteScalar();
                        useComment = true;
                        // Only RcvSbjItem and PaySbjItem rows get the comments appended along with
                        // the new subject ID.
                        cmd.CommandText = "Update " + fKey.table + " Set " + fKey.field + "=" + dst.ID.ToString() + (fKey.table== "RcvSbjItem" || fKey.table == "PaySbjItem" ? ",Comments= Comments + @comments": "") + " Where " + fKey.field + "=" + src.ID.ToString();
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex) {
                        if(useComment) {
                            throw ex;
                        } else {
                            // When the probe fails, the update is retried. If that also fails, the
                            // rows referring to src are deleted instead of moved.
                            try {
                                cmd.CommandText = "Update " + fKey.table + " Set " + fKey.field + "=" + dst.ID.ToString() + (fKey.table == "RcvSbjItem" || fKey.table == "PaySbjItem" ? ",Comments= Comments + @comments" : "") + " Where " + fKey.field + "=" + src.ID.ToString();
                                cmd.ExecuteNonQuery();
                            }
                            catch { cmd.CommandText = "delete " + fKey.table + " Where " + fKey.field + "=" + src.ID.ToString(); cmd.ExecuteNonQuery(); }
                        }
                    }
                }
                // The source subject row is removed only after all references are handled. The
                // transaction is then committed and the merge is logged against dst.
                cmd.CommandText = "Delete From " + this.TableName + " Where ID=" + src.ID.ToString();
                cmd.ExecuteNonQuery();
                trans.Commit();
                Log.AddLog("RcvSbj", BizTitle, null, null, "تلفيق {0} {1} در {2}".Translate(BizTitle
                                                                                         , "\"" + src.DisplayName + "\""
                                                                                         , "\"" + dst.DisplayName + "\""
                                                                                         )
                                                                                , "تلفيق {0}".Translate(BizTitle), dst.ID);
            }
            catch (Exception ex) {
                // Any failure undoes every change made so far; the connection is closed in all
                // cases.
                trans.Rollback();
                throw ex;
            }
            finally {
                cm.Close();
            }
        }
        //'/////////////////////////////////////
        public override object GetView(object param, EViewAction action) {
            // Only the Review action has a view; every other action returns null.
            if (action == EViewAction.Review) {

                ReviewInfo rw = new ReviewInfo() { TreeFactory = this };

                string name = "Sbj";

                // The master caches receipt subject items and the subject node type.
                rw.Master.CacheTypes            = new Type[] { typeof(CRcvSbjItem), NodeType };
                rw.Master.Name                  = name + "Review";
                rw.Master.Title                 = "مرور موضوعات دريافت".Translate();

                rw.Master.Columns.AddRange((IEnumerable<ReviewColumn>)RcvSbjReview.GetColumns());
                rw.Master.GetListAsync = Solvorio.Treasury.RcvSbjReview.GetReviewMasterDataAsync;

                // Adds one detail tab per account type, skipping None and any of Place, Center or
                // Project that the kernel settings turn off.
                foreach (EAccountType vat in Enum.GetValues(typeof(EAccountType))) {
                    if (vat == EAccountType.Place && !CKernelMgr.Instance().UsePlace) continue;
                    if (vat == EAccountType.Center && !CKernelMgr.Instance().UseCenter) continue;
                    if (vat == EAccountType.Project && !CKernelMgr.Instance().UseProject) continue;
                    if (vat == EAccountType.None) continue;

                    ITreeFactory tf = CKernelMgr.GetAccountFactory(vat);
                    ReviewDataInfo rwAcnt = new ReviewDataInfo() { Name = vat.ToString(), Title = tf.BizTitle };
                    rwAcnt.Columns.AddRange((IEnumerable<ReviewColumn>)RcvSbjReview.GetColumns());
                    rwAcnt.GetListAsync = RcvSbjReview.GetReviewDetailDataAsync;
                    Type[] accTypes = {
                        CKernelMgr.AccountFactory.NodeType,
                        CKernelMgr.SubSbFactory.NodeType,
                        CKernelMgr.PlaceFactory.NodeType,
                        CKernelMgr.CenterFactory.NodeType,
                        CKernelMgr.ProjectFactory.NodeType };
                    // The array is indexed by the enum's integer value, so its order must follow
                    // EAccountType. For example, a value of 3 picks CenterFactory.NodeType.
                    rwAcnt.CacheTypes = new Type[] { accTypes[(int)vat] };
                    rw.Details.Add(rwAcnt);
                }

                return rw;
            }
            return null;
        }
    }
}
