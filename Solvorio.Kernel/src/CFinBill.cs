/*
 * A financial-statement definition: a titled, persistable set of ordered line items. New gives an
 * empty item set, and NewItem creates lines numbered after the current count. Save validates the
 * title before persisting. OnGetX re-sorts loaded items by OrderNo. The ILoggable members feed the
 * title and ID into the log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;

namespace Solvorio.Kernel
{
    [GetOrNew("Title", EGetOrNewMatchOptions.ByValue)]
  public class CFinBill : CPersistable, ILoggable
  {
    /// <summary>
    /// Scans every item for the largest OrderNo; returns 0 for an empty set.
    /// </summary>
    public int MaxOrderNo
    {
      get
      {
        int xMax = 0;
        foreach (CFinBillItem item in Items)
        {
          if (xMax < item.OrderNo)
            xMax = item.OrderNo;
        }
        return xMax;
      }
    }

    public static CFinBill New()
    {
      // Items is created here so NewItem and MaxOrderNo can run on an unsaved bill.
      return new CFinBill() { Items = new BindingSet<CFinBillItem>() };
    }
    public static IList GetList()
    {
      return (IList)GetList<CFinBill>("order by {0}.Title", true);
    }

    /// <summary>
    /// The item points back to this bill but is not added to Items. OrderNo is count plus one, so
    /// items numbered 1, 2 and 5 give 4 while MaxOrderNo reports 5.
    /// </summary>
    public CFinBillItem NewItem()
    {
      return new CFinBillItem()
      {
        FinBill = this,
        OrderNo = Items.Count + 1,
        LineStyle = ELineStyle.None,
        RemainNature = ERemainNature.Increaser,
        ColumnNo = EColumnNo.First
      };
    }

    /// <summary>
    /// Returns ID and Title pairs ordered by title. The async variant below runs the same query.
    /// </summary>
    public static IList Get2ItemsList()
    {
      DBSession dbs = new DBSession(true);
      IList list = dbs.GetList("select f.ID,f.Title" +
        " from CFinBill f order by f.Title");
      dbs.Close();
      return list;
    }

    public static async Task<IList> Get2ItemsListAsync()
    {
      var dbs = new DBSession(true);

      var list = await dbs.GetListAsync("select f.ID,f.Title" +
          " from CFinBill f order by f.Title");

      dbs.Close();

      return list;
    }


    public void Validate(DBSession dbs)
    {
      if (string.IsNullOrEmpty(Title))
        throw new Exception("عنوان وارد نشده است".Translate());

      // Excludes the bill's own ID, so re-saving an existing bill does not collide with itself;
      // any other bill with the same Title is enough to fail.
      object o = dbs.Session.CreateQuery("Select fb.ID" +
       " From CFinBill fb Where fb.ID<>" + ID + " And fb.Title=:title")
       .SetString("title", Title)
       .SetMaxResults(1).UniqueResult();
      if (o != null)
        throw new Exception("عنوان قبلا وارد شده است".Translate());
    }

    public override void Save(DBSession xDbs)
    {
      // Validation throws before base.Save, so an invalid bill is never written.
      Validate(xDbs);
      base.Save(xDbs);
    }

    public override void OnGetX(ISession dbs)
    {
      base.OnGetX(dbs);
      int i = (Items == null) ? 0 : Items.Count;
      // Sorts the loaded items by OrderNo ascending and keeps sorting enabled for bound views.
      BindingSet<CFinBillItem> b = BindingSet<CFinBillItem>.ConvertFrom(Items);
      b.ApplySort("OrderNo", System.ComponentModel.ListSortDirection.Ascending);
      b.AllowSorting = true;
    }

    /// <summary>
    /// Loads this bill again by ID in a fresh session, leaving this instance untouched.
    /// </summary>
    public CFinBill GetX()
    {
      DBSession dbs = new DBSession();
      var itm = (CFinBill)dbs.Get(typeof(CFinBill), this.ID);
      dbs.Close();
      return itm;
    }

    public string Title { get; set; }
    public ISet<CFinBillItem> Items { get; set; }
    #region ILoggable

    public virtual string LogSystem
    {
      get { return "BOOK"; }
    }

    public virtual string LogDocTitle
    {
      get { return "صورت مالي".Translate(); }
    }

    public string LogDocDate { get { return null; } }

    public virtual long LogDocNo
    {
      get { return this.ID; }
    }

    public override string LogDescription
    {
      get { return this.Title; }
    }

    #endregion
  }
}
