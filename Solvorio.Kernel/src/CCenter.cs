/*
 * A cost-center account in the CAccount tree that records which kind of center it is and maps that
 * kind to a translated label. New builds a leaf or node under a parent and marks it Official; the
 * tree base class reaches the same factory through the OnNewLeaf and OnNewNode callbacks.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
  public class CCenter : CAccount<CCenter>
  {
    ECenterType centerType;

    /// <summary>
    /// Opens and closes its own session around the session-taking overload.
    /// </summary>
    public static CCenter New(CCenter parent, bool isLeaf)
    {
      DBSession dbs = new DBSession();
      CCenter obj = New(parent, isLeaf, dbs);
      dbs.Close();
      return obj;
    }

    public static CCenter New(CCenter parent, bool isLeaf, DBSession dbs)
    {
      CCenter obj = new CCenter() { IsLeaf = isLeaf };
      obj.Init(parent, dbs);
      // Runs after Init, so every newly created center starts as Official whatever Init did.
      obj.centerType = ECenterType.Official;
      return obj;
    }

    public override string Title
    {
      get
      {
        return "مركزهزينه".Translate();
      }
    }

    public ECenterType CenterType
    {
      get { return (this.centerType); }
      set { this.centerType = value; }
    }

    public static string GetFarsiCenterType(ECenterType xCenterType)
    {
      switch (xCenterType)
      {
        case ECenterType.Support:
          return "خدماتي و پشتيباني".Translate();
        case ECenterType.Official:
          return "اداري و تشكيلاتي".Translate();
        case ECenterType.Productive:
          return "توليدي".Translate();
        case ECenterType.Sale:
          return "توزيع و فروش".Translate();
        default:
          return "";
      }
    }
    /// <summary>
    /// Casting an int to an enum does not throw, so an undefined value reaches the default branch
    /// and yields an empty string.
    /// </summary>
    public static string GetFarsiCenterType(int xCenterTypeValue)
    {
      try
      {
        return GetFarsiCenterType((ECenterType)xCenterTypeValue);
      }
      catch
      {
        return "";
      }
    }

    /// <summary>
    /// The tree passes the parent center as param; leaf and node differ only in the IsLeaf flag.
    /// </summary>
    protected override CCenter OnNewLeaf(object param)
    {
      return New((CCenter)param, true);
    }

    protected override CCenter OnNewNode(object param)
    {
      return New((CCenter)param, false);
    }
  }
}
