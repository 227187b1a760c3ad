/*
 * Models a persisted good (stock item): its main and secondary units with their conversion ratio,
 * packings, batches, tax flags, attachment and log data. Init must run on a new object to create
 * the empty Packings and Batches sets before anything is added to them. OnSave and OnUpdate write
 * the packing details into ExtraValsObject before the base save runs. OnUpdate can also rewrite
 * quantities on document rows through raw SQL in the session's transaction when the units change.
 * The static helpers open their own DBSession when none is given, while the instance methods
 * mostly work through the session passed in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Type;
using NHibernate.Persister.Entity;
using Solvorio.Resource;
using HtmlAgilityPack;
using Newtonsoft.Json;
using NHibernate.Linq.Functions;

namespace Solvorio.Good
{
    /// <summary>
    /// Code and Name are the attribute's default fields; the GetOrNewAttribute override below
    /// switches IndexFields to "Code,Name" and clears ConflictFields when the incoming Code is 0.
    /// The HQL selects IGoodLeaf rows whose BizRef is in the list filled into {0}.
    /// </summary>
    [GetOrNewAttribute("Code", "Name")]
    [ExportDepHql("Select l From IGoodLeaf l Where l.BizRef In ({0})")]
    public class CGood: CPersistable, IGood, ITreeBiz, IAttachmentMaster, ILoggable
    {
        /// <summary>
        /// Explicit IGood implementation that forwards to the base ExtraVals, so callers through
        /// the interface read and write the same stored value as the class itself.
        /// </summary>
        string IGood.ExtraVals
        {
            get
            {
                return base.ExtraVals;
            }

            set
            {
                base.ExtraVals = value;
            }
        }

        public string SecondaryUnitTitle
        {
            get
            {
                // Example: UnitRatio 12 with a secondary unit named "Box" gives "12 Box"; with no
                // secondary unit the title is an empty string rather than null.
                return SecondaryUnit != null ?
                    UnitRatio.ToString() + " " + SecondaryUnit.Name :
                    "";
            }
        }

        private ILoggable parentGood;

        public ILoggable ParentGood
        {
            get
            {
                // Reading before a value has been assigned throws, so callers must set ParentGood
                // first.
                if (parentGood == null)
                    throw new Exception("ParentGood has not been initialized!");
                return parentGood;
            }
            set { parentGood = value; }
        }
        /// <summary>
        /// ایا واحد فرعی پیش فرض است
        /// </summary>
        public bool SecondaryUnitIsDefault
        {
            get
            {
                // SecondaryUnitID returns boxed 0 when there is no secondary unit, so the explicit
                // null check keeps a DefaultUnitOrPackingID of 0 from counting as a match.
                return SecondaryUnit != null && Convert.ToInt32(SecondaryUnitID) == DefaultUnitOrPackingID;
            }
            set
            {
                // Setting false writes 0 even if DefaultUnitOrPackingID pointed at a packing;
                // setting true with no secondary unit also writes 0, because SecondaryUnitID is
                // then 0.
                DefaultUnitOrPackingID = value ? Convert.ToInt32(SecondaryUnitID) : 0;
            }
        }


        #region Properties
        public string Name { get; set; }

        public ITreeLeaf Leaf { get; set; }
        public long Code { get; set; }

        public string IranCode { get; set; }

        /// <summary>
        /// Example: Code 1502 and Name "Bolt" give "1502 Bolt"; Code 0 gives just the name, without
        /// a leading space.
        /// </summary>
        public virtual string CodeName { get { return (Code == 0 ? "" : Code.ToString() + " ") + Name; } }

        public string Barcodes { get; set; }

        public string Brand { get; set; }

        public string MadeIn { get; set; }

        public virtual string DisplayName
        {
            get
            {
                return Name;
            }
        }
        /// <summary>
        /// نسبت واحد اصلی به فرعی
        /// </summary>
        public double UnitRatio { get; set; }
        /// <summary>
        /// Used together with UnitRatio: ConvertUnit and CalculateQty divide a secondary-unit
        /// quantity by UnitRatio to get main-unit quantity.
        /// </summary>
        public CGoodUnit SecondaryUnit { get; set; }

        /// <summary>
        /// قابل رهگیری از طریق شماره سریال
        /// </summary>
        public bool IsSerialable { get; set; }

        /// <summary>
        /// آیا کالا مواد اولیه است
        /// </summary>
        public bool IsMaterial { get; set; }
        /// <summary>
        /// آیا کالا نیمه آماده است
        /// </summary>
        public bool IsSemiProduct { get; set; }
        /// <summary>
        /// آیا کالا محصول است
        /// </summary>
        public bool IsProduct { get; set; }
       public override bool Valb0
       {
           get
           {
               return base.Valb0;
           }

           set
           {
               base.Valb0 = value;
           }
       }

       /// <summary>
       /// آیا کالا خدمات است
       /// </summary>
        public bool IsService { get; set; }
        /// <summary>
        /// وزن واحد اصلی کالا
        /// </summary>
        public double Weight { get; set; }
        /// <summary>
        /// درصد رواداری
        /// </summary>
        public double WeightTolerance { get; set; }

        public CGoodUnit Unit { get; set; }

        public bool UnitToKiloConvertable
        {
            get
            {
                // The unit name is normalized before comparing, so it can match the translated
                // kilo and gram names below; a null Unit makes UnitName null.
                var x = UnitName.CalrenorPersianCharNormalization(false, false);
                // Convertible when the unit name starts with the kilo name, equals the gram name,
                // or a positive per-unit Weight is set.
                return x.StartsWith(kiloName) ||
                       x.Equals(gramName) ||
                       Weight > 0;
            }
        }

        /// <summary>
        /// Static initializers run once when the class is first initialized, so both names are
        /// translated a single time and reused for every good.
        /// </summary>
        private static string kiloName = "كيلو".Translate();
        private static string gramName = "گرم".Translate();
        public double UnitFromKiloRatio
        {
            get
            {
                // Returns how many units make one kilo. Gram is tested before the kilo prefix,
                // giving 1000; a kilo-prefixed name gives 1. Otherwise Weight is used, e.g. Weight
                // 0.25 gives 4 units per kilo.
                if (!UnitToKiloConvertable)
                    return 0;
                var x = UnitName.CalrenorPersianCharNormalization(false, false);
                if (x.Equals(gramName))
                    return 1000;
                if (x.StartsWith(kiloName))
                    return 1;
                return 1 / Weight;
            }
        }

        /// <summary>
        /// کد فنی مربوط به کالا
        /// </summary>
        public string TechnicalCode { get; set; }
        /// <summary>
        /// توضیحات تخصصی مربوط به کالا
        /// </summary>
        public string Comments { get; set; }

        public CPacking GetPackingByName(string xName)
        {
            // An empty name returns null without searching; packings with a null Name are skipped
            // by the null-conditional and the == true test.
            if (CalrenorOther.Empty(xName))
                return null;
            return Packings.FirstOrDefault(x => x.Name?.CalrenorEqual( xName)==true);
        }
        public string TTMSGoodTypeTitle
        {
            get
            {
                // Returns the description attached to the current ECTTMSGoodType value through
                // GetEnumDescription.
                return CalrenorOther.GetEnumDescription(typeof(ECTTMSGoodType), TTMSGoodType);
            }
        }

        public ECTTMSGoodType TTMSGoodType { get; set; } = ECTTMSGoodType.Other;

        [Exportable(false)]
        public ISet<CPacking> Packings { get; set; }
        /// <summary>
        /// Cached list of entries keyed "ID", "IsDefault", "Telerance" and "Name", one per packing;
        /// it is stored as JSON under "PackingDetails" in ExtraValsObject.
        /// </summary>
        private List<ViewModel> packingDetails;
        public List<ViewModel> PackingDetails
        {
            get
            {
                var hasData = false;
                // Probe: if touching the Packings enumerator throws for any reason, such as
                // Packings being null, hasData stays false and the list is not synchronized with
                // Packings.
                try
                {
                    Packings.GetEnumerator().Reset();
                    hasData = true;
                }
                catch {}
                if (packingDetails == null)
                {
                    // On the first read the cached list is taken from the stored JSON. Only when
                    // nothing is stored and Packings is readable is it built from Packings;
                    // otherwise it stays null and null is returned.
                    packingDetails = this.ExtraValsObject?["PackingDetails"] != null ?
                        JsonConvert.DeserializeObject<List<ViewModel>
                                                >(this.ExtraValsObject?["PackingDetails"]?.ToString())
                                            :
                                            null;

                    if (packingDetails == null && hasData)
                        packingDetails = Packings.Select(createPackingDetail).ToList();                    
                }
                // This sync runs on every read, not only the first. Example: stored IDs {3, 5}
                // with Packings {5, 7} removes 3, adds 7, then copies the current names onto 5 and
                // 7.
                if (hasData)
                {

                    packingDetails.RemoveAll(isRemovedPacking);

                    packingDetails.AddRange(
                    Packings.Where(isNewPacking).Select(createNewPackingDetail).ToList());
                    foreach (var p in Packings)
                    {
                        packingDetails.FirstOrDefault(i => Convert.ToInt32(i["ID"]) == p.ID)["Name"] = p.Name;
                    }
                }
                return packingDetails;
            }
        }
        public void setPackingDetails()
        {
            // Reading PackingDetails here performs the sync first, so the JSON saved reflects the
            // current Packings.
            ExtraValsObject["PackingDetails"] = JsonConvert.SerializeObject(PackingDetails);
            if (PackingDetails?.Count > 0)
            {
                // The first entry flagged IsDefault becomes the default; with none flagged the
                // main UnitID is used. A null or empty list leaves DefaultUnitOrPackingID
                // unchanged.
                var defaultPacking = packingDetails.FirstOrDefault(i => Convert.ToBoolean(i["IsDefault"]));
                DefaultUnitOrPackingID = defaultPacking == null ? UnitID : Convert.ToInt32(defaultPacking["ID"]);
            }
        }
        /// <summary>
        /// Initial entry for a packing: it is marked default only when its ID equals
        /// DefaultUnitOrPackingID, and the tolerance starts at 0.
        /// </summary>
        private ViewModel createPackingDetail(CPacking i) => new ViewModel
        {
            { "ID", i.ID },
            { "IsDefault", i.ID == DefaultUnitOrPackingID },
            { "Telerance", 0 }
        };

        /// <summary>
        /// An entry is removed when no packing in Packings has its ID any longer.
        /// </summary>
        private bool isRemovedPacking(ViewModel i) => Packings.All(j => j.ID != Convert.ToInt32(i["ID"]));
        /// <summary>
        /// A packing is new when no cached entry carries its ID; createNewPackingDetail builds
        /// entries of the same shape for such packings.
        /// </summary>
        private bool isNewPacking(CPacking i) => packingDetails.All(j => i.ID != Convert.ToInt32(j["ID"]));
        private ViewModel createNewPackingDetail(CPacking i) => new ViewModel
        {
            { "ID", i.ID },
            { "IsDefault", i.ID == DefaultUnitOrPackingID },
            { "Telerance", 0 }
        };

        /// <summary>
        /// بنج
        /// </summary>
        public bool HasBatch { get; set; }

        /// <summary>
        /// Batches
        /// </summary>
        public ISet<CBatch> Batches { get; set; }

        /// <summary>
        /// Sets the back-reference so the batch points to this good; Batches must already have been
        /// created, for example by Init.
        /// </summary>
        public void AddBatch(CBatch xBatch)
        {
            Batches.Add(xBatch);
            xBatch.Good = this;
        }

        /// <summary>
        ///     تاریخ مصرف
        /// </summary>
        public bool HasExpireDate { get; set; }

        public string GetBarcodeText()
        {
            // When the barcode setting is on, lists this good's CBarcode rows from the store, one
            // code per line; otherwise the text is empty.
            if (CGoodMgr.Instance().UseBarcode)
            {
                var barcodes = GetList<CBarcode>("{0}.Good.ID=" + ID, false);
                return String.Join(Environment.NewLine, barcodes.Select(b => b.Code));
            }
            return "";
        }

        #region virtual fields
        public int UnitID
        {
            get
            {
                // Returns 0 when no unit is set; the setter loads the CGoodUnit with that ID
                // through CPersistable.Get.
                return this.Unit?.ID ?? 0;
            }
            set
            {
                Unit = CPersistable.Get<CGoodUnit>(value);
            }
        }

        public string UnitName
        {
            get
            {
                return Unit?.Name;
            }            
        }
        public object SecondaryUnitID
        {
            get
            {
                // Typed as object: the getter returns a boxed 0 when there is no secondary unit.
                // The setter accepts only a boxed int, and any other value, including null or a
                // long, clears SecondaryUnit.
                return SecondaryUnit?.ID ?? 0;
            }
            set
            {
                if (value is int)
                    SecondaryUnit = CPersistable.Get<CGoodUnit>((int)value);
                else
                    SecondaryUnit = null;
            }
        }

        public string SecondaryUnitName
        {
            get
            {
                return SecondaryUnit?.Name ?? "";
            }
        }

        /// <summary>
        /// Has Tax
        /// </summary>
        public bool HasTax { get; set; }

        /// <summary>
        /// Force Tax
        /// </summary>
        private bool _forceTax;
        public bool ForceTax
        {
            get
            {
                // Reads true only while HasTax is also true; the stored flag is kept, so turning
                // HasTax back on brings ForceTax back.
                return _forceTax && HasTax;
            }
            set
            {
                _forceTax = value;
            }
        }

        public string TaxRateGroup { get; set; } = "";

        public override decimal Vald0
        {
            get
            {
                return base.Vald0;
            }

            set
            {
                base.Vald0 = value;
            }
        }

        /// <summary>
        /// Holds the main unit's ID, the secondary unit's ID or a packing ID, as set by
        /// setPackingDetails and SecondaryUnitIsDefault; 0 means none.
        /// </summary>
        public int DefaultUnitOrPackingID { get; set; }
        #endregion

        public int AttachmentCount { get; set; }

        public string DocDescription
        {
            get
            {
                return CodeName;
            }
        }

        public bool ModifiableAttachments
        {
            get
            {
                // Attachments can be changed only once the good has been saved and only on
                // non-system goods.
                return !IsSystemObj && !IsNew;
            }
        }

        /// <summary>
        /// The Log properties supply ILoggable data for this good: LogDocNo is the good's ID and
        /// LogDocDate is always null.
        /// </summary>
        public virtual string LogSystem
        {
            get
            {
                return "GOOD";
            }
        }

        public string LogDocTitle
        {
            get
            {
                return "كالا".Translate();
            }
        }

        public string LogDocDate
        {
            get
            {
                return null;
            }
        }

        public long LogDocNo
        {
            get
            {
                return ID;
            }
        }

        public override string LogDescription
        {
            get
            {
                return "کالاي".Translate() + " " + CodeName;
            }
        }

        #endregion

        public static CGood New(object param)
        {
            // Opens its own session and closes it in finally, so it is closed even when
            // initialization throws.
            var dbs = new DBSession(true);
            try
            {
                return New(param, dbs);
            }
            finally
            {
                dbs.Close();
            }
        }

        public static CGood New(object param, DBSession dbs)
        {
            // param is not passed on; Init receives null.
            var good = new CGood();
            good.Init(null, dbs);
            return good;
        }

        public void Init(object param)
        {
            var dbs = new DBSession(true);
            try
            {
                Init(param, dbs);
            }
            finally
            {
                dbs.Close();
            }
        }

        public virtual void Init(object param, DBSession dbs)
        {
            // Replaces both sets with empty BindingSets; calling it on a loaded good discards the
            // sets it held.
            Packings = new BindingSet<CPacking>();
            Batches = new BindingSet<CBatch>();
        }
     
        public void AddPacking(CPacking xPacking)
        {
            Packings.Add(xPacking);
        }
        public IList<TextValue> Get2ItemsPackings()
        {
            // A new good lists its in-memory packings ordered by name; a saved good queries its
            // joined packings and projects ID and Name into TextValue through AliasToBean.
            if (IsNew)
                return Packings?.Select(x => new TextValue
                {
                    Text = x.Name,
                    Value = x.ID
                }).OrderBy(x => x.Text).ToList();
            else
                return GetList<TextValue>(typeof(IGood), new QueryParam
                {
                    Select = "p.ID as Value, p.Name as Text",
                    Join = "join {0}.Packings p",
                    Condition = Condition.MakeNumeric("{0}", ID) + " order by p.Name",
                    ResultTransformer = NHibernate.Transform.Transformers.AliasToBean(typeof(TextValue))
                }, false);
        }
        public IList<TextValue> Get2ItemsPackings(bool xHasNullItem, bool xObject)
        {
            // xObject selects whether each Value is the packing itself or its ID; the same choice
            // applies to the optional blank first item, whose Value is null or 0.
            IList<TextValue> items = null;
            if (IsNew)
                items = Packings?.Select(x => new TextValue
                {
                    Text = x.Name,
                    Value = xObject ? x : (object)x.ID
                }).OrderBy(x => x.Text).ToList();
            else
            {
                var packings = GetList<CPacking>(typeof(IGood), new QueryParam
                {
                    Select = "p",
                    Join = "join {0}.Packings p",
                    Condition = Condition.MakeNumeric("{0}", ID) + " order by p.Name"
                }, false);
                items = packings?.Select(x => new TextValue
                {
                    Text = x.Name,
                    Value = xObject ? x : (object)x.ID
                }).OrderBy(x => x.Text).ToList();
            }
            // The result is never null: an empty list replaces a missing one before the blank item
            // is inserted.
            items = items ?? new List<TextValue>();
            if (xHasNullItem)
                items.Insert(0, new TextValue("", xObject?null:(object)0));
            return items;
        }

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            // Code and Name are each checked for uniqueness through ValidateExistByField; the
            // failures are collected rather than thrown.
            AddValidationException(ValidateExistByField(s, this, "شماره".Translate(), "Code", true, true, true));
            AddValidationException(ValidateExistByField(s, this, "شرح".Translate(), "Name", true, true, true));

            // asException is false, so unit problems come back as a message and are added to the
            // validation errors.
            AddValidationException(ValidateUnit(s, false));

            // بررسی مورد مجاز نبودن بارکد ترازو به دلیل همخوانی با بارکد کالا
            string scalesBarcodeFormat = null;
            if (CGoodMgr.Instance().UseBarcode)
            {
                if (!CalrenorOther.Empty((scalesBarcodeFormat = CGoodMgr.Instance().ScalesBarcodeFormat)))
                {
                    // The format must have exactly four comma-separated parts: the first is a
                    // barcode length and the second a prefix. Example: "13,21,..." rejects any
                    // batch barcode 13 characters long that starts with "21".
                    var f = scalesBarcodeFormat.Split(new[] { ',' });
                    if (f.Length != 4)
                    {
                        AddValidationException("Invalid format: ScalesBarcodeFormat param");
                        // A malformed format adds its own error and stops the remaining scale
                        // checks.
                        return;
                    }
                    var len = Convert.ToInt32(f[0]);
                    var startsWidth = f[1];
                    if (Batches.Any(b => b.Barcode != null 
                                            && b.Barcode.Length == len
                                            && b.Barcode.StartsWith(startsWidth)))
                        AddValidationException("مقدار بارکد داده شده بدليل همخواني با فرمت {0} رقم که با {1} شروع ميشود مجاز نمي باشد".Translate(len, startsWidth));
                }
            }
        }

        public override NHibernate.Classic.LifecycleVeto OnSave(ISession s)
        {
            // The packing details are written into ExtraValsObject before the base save, so the
            // stored record carries them.
            setPackingDetails();
            return base.OnSave(s);
        }
        public override NHibernate.Classic.LifecycleVeto OnUpdate(ISession s)
        {
            // Runs before setPackingDetails and the base update; an exception from the unit
            // validation inside it stops the update.
            propagateUnitChange(s);
            setPackingDetails();
            return base.OnUpdate(s);
        }

        public double ConvertUnit(double xValue, CGoodUnit xFromUnit, CGoodUnit xToUnit)
        {
            if (xFromUnit == null)
                throw new Exception("FromUnit is null");
            if (xToUnit == null)
                throw new Exception("ToUnit is null");
            // Both units must be this good's main or secondary unit, and Unit must be set because
            // its ID is read.
            if (xFromUnit.ID != Unit.ID && (SecondaryUnit != null && xFromUnit.ID != SecondaryUnit.ID || SecondaryUnit == null && xFromUnit != null))
                throw new Exception("واحد {0} براي کالاي {1} معتبر نيست".Translate(xFromUnit.Name, Name));
            if (xToUnit.ID != Unit.ID && (SecondaryUnit != null && xToUnit.ID != SecondaryUnit.ID || SecondaryUnit == null && xToUnit != null))
                throw new Exception("واحد {0} براي کالاي {1} معتبر نيست".Translate(xToUnit.Name, Name));
            if (xFromUnit.ID == xToUnit.ID)
                return xValue;
            // Example with UnitRatio 12: 24 in the secondary unit gives 24 / 12 = 2 in the main
            // unit, and 2 in the main unit gives 2 * 12 = 24.
            return xFromUnit.ID != Unit.ID ? xValue / UnitRatio : xValue * UnitRatio;
        }

        public override GetOrNewAttribute GetOrNewAttribute(IDictionary<string, object> sourceData)
        {
            var g = base.GetOrNewAttribute(sourceData);

            // When the incoming Code is 0, matching switches to the Code and Name pair and no
            // conflict fields are checked.
            if (Convert.ToInt64(sourceData["Code"]) == 0)
            {
                g.IndexFields = "Code,Name";
                g.ConflictFields = null;
            }
            return g;
        }

        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            // After the base load both sets are touched through GetEnumerator().Reset(), as
            // PackingDetails does; null sets are skipped.
            Packings?.GetEnumerator()?.Reset();
            Batches?.GetEnumerator()?.Reset();
        }

        /// <summary>
        /// Checks each batch for the fields the settings require, then looks for stored batches
        /// with the same values. Clashing batch numbers throw, while clashing barcodes only fill
        /// sameBarcodeGoods for the caller. In-memory duplicates within Batches are then rejected,
        /// and saved batches with edited numbers or barcodes are checked against documents.
        /// </summary>
        public void ValidateBatches(out IList<IGood> sameBarcodeGoods)
        {
            if (this == null)
                throw new CException("کالا نامشخص است".Translate());

            var sameBarcodes = "";
            sameBarcodeGoods = null;
            List<CBatch> editedBatches = new List<CBatch>();

            foreach (var b in Batches)
            {
                // Each required field depends on a setting: the batch number needs UseBatch and
                // HasBatch, the barcode needs UseBarcode, and an expiry needs HasExpireDate, where
                // either ExpireDate or ExpireMDate is enough.
                if (CGoodMgr.Instance().UseBatch && HasBatch && CalrenorOther.Empty(b.BatchNo))
                    throw new CException("سري ساخت نامشخص است".Translate());
                if (CGoodMgr.Instance().UseBarcode && CalrenorOther.Empty(b.Barcode))
                    throw new CException("بارکد نامشخص است".Translate());
                if (HasExpireDate && 
                    CalrenorOther.Empty(b.ExpireDate) && CalrenorOther.Empty(b.ExpireMDate))
                    throw new CException("تاريخ انقضا نامشخص است".Translate());

                // The search always excludes the batch itself by ID. With UseBatch on it is
                // limited to batches with the same Good ID; otherwise batches of every good are
                // searched.
                var c = Condition.Merge(
                            CGoodMgr.Instance().UseBatch ? "{0}.Good.ID=" + b.Good.ID : ""
                            , "{0}.ID<>" + b.ID, true);

                // Only non-empty values are added to the match: the barcode, both expiry dates
                // when either is set and HasExpireDate is on, and the batch number.
                var batchCnd = "";
                if (!CalrenorOther.Empty(b.Barcode))
                    batchCnd = Condition.Make("IsNull({0}.Barcode,'')", b.Barcode);
                if (HasExpireDate)
                {
                    if(!CalrenorOther.Empty(b.ExpireDate)|| !CalrenorOther.Empty(b.ExpireMDate))
                        batchCnd = Condition.Merge(batchCnd
                            , Condition.Make("IsNull({0}.ExpireDate,'')", b.ExpireDate)
                            , Condition.Make("IsNull({0}.ExpireMDate,'')", b.ExpireMDate));
                }
                if (!CalrenorOther.Empty(b.BatchNo))
                    batchCnd = Condition.Merge(batchCnd, Condition.Make("IsNull({0}.BatchNo,'')", b.BatchNo), true);

                c = Condition.Merge(c, batchCnd, true);
                // Each clash adds a comma-separated label: the batch number under UseBatch,
                // otherwise the barcode, followed by its expiry when HasExpireDate is on.
                if (Exist<CBatch>(c))
                    sameBarcodes += (CalrenorOther.Empty(sameBarcodes) ? "" : ",")
                                    + (CGoodMgr.Instance().UseBatch ? b.BatchNo :
                                        HasExpireDate? b.Barcode + "با انقضای=" + (!CalrenorOther.Empty(b.ExpireDate) ? b.ExpireDate : b.ExpireMDate)
                                        : b.Barcode);
                // Saved batches whose BatchNo or Barcode changed are collected so
                // ValidateEditBatches can check they are not already used in documents.
                if (!b.IsNew)
                {
                    if (b.IsDirty("BatchNo") || b.IsDirty("Barcode"))
                        editedBatches.Add(b);
                }
            }
            // With UseBatch on, a clash throws here, before sameBarcodeGoods can be filled.
            if (!CalrenorOther.Empty(sameBarcodes) && CGoodMgr.Instance().UseBatch)
                throw new CException("شماره {0} قبلا ثبت شده است".Translate(sameBarcodes));
            if (!CalrenorOther.Empty(sameBarcodes) && CGoodMgr.Instance().UseBarcode)
            {
                // Collects the other goods whose batches carry any barcode of this good's batches;
                // this does not throw.
                sameBarcodeGoods = GetList<IGood>(
                    new QueryParam
                    {
                        Select = "{0}.Good",
                        From = "CBatch {0}",
                        Condition =
                            Condition.Merge("{0}.Good.ID<>" + ID, Condition.MakeIn("{0}.Barcode",
                                Batches.Select(i => i.Barcode), true), true)
                    });
            }

            // Batches count as duplicates only when all four values match. Example: two batches
            // both with BatchNo "B1", barcode "123" and the same dates form one group, reported as
            // "B1".
            var dupPartNo = Batches.GroupBy(x => new
            {
                x.BatchNo,
                x.Barcode,
                x.ExpireDate,
                x.ExpireMDate
            }).Where(g => g.Count() > 1).ToList();
            if (dupPartNo.Count() != 0 && CGoodMgr.Instance().UseBatch)
                throw new CException(" شماره "
                    + string.Join(",", dupPartNo.Select(a => a.Key.BatchNo)) +
                    " تکراری است ");
            if (dupPartNo.Count() != 0 && CGoodMgr.Instance().UseBarcode)
                throw new CException(" بارکد "
                    + string.Join(",", dupPartNo.Select(a => string.Join(",", a.Select(i => i.Barcode)))) +
                    " تکراری است ");

            ValidateEditBatches(editedBatches);
        }

        public void ValidateEditBatches(List<CBatch> editedBatches)
        {
            // Returns at once when nothing was edited, without opening a session.
            if (!editedBatches.Any())
                return;

            DBSession dbs = new DBSession(readOnly: true);
            List<CBatch> foundbatches = new List<CBatch>();

            // Example: edited batch IDs 4 and 9 give "4,9" for the IN list.
            string ids = String.Join(",", editedBatches.Select(i => i.ID).ToList());
            foreach (var type in CGoodMgr.Instance().GoodDocItemList)
            {
                try
                {
                    // At most the first found batch per document type is kept, and a query that
                    // throws for a type is ignored so the remaining types are still checked.
                    var batches = dbs.GetList("select c.Batch from " + type + " c where " +
                    " c.Good.ID = " + ID + " and c.Batch.ID IN(" + ids + ")");
                    if (batches != null && batches.Count > 0)
                        foundbatches.Add((CBatch)batches[0]);
                }
                catch { }
            }
            dbs.Close();
            if (foundbatches != null && foundbatches.Any())
            {
                // When UseBatch is on, the batch-number message is thrown; the barcode message is
                // reached only when UseBatch is off.
                if (CGoodMgr.Instance().UseBatch)
                    throw new CException("شماره سري ساخت {0} در مستندات استفاده شده است".Translate(
                        CalrenorString.ConcatNonEmpty(", ", foundbatches.Select(x => x.BatchNo))));
                if (CGoodMgr.Instance().UseBarcode)
                    throw new CException("شماره باركد {0} در مستندات استفاده شده است".Translate(
                        CalrenorString.ConcatNonEmpty(", ", foundbatches.Select(x => x.Barcode))));
            }
        }

        public virtual string ValidateUnit(ISession s, bool asException = true)
        {
            // Each rule adds a message or null: unit missing, secondary unit equal to the main
            // unit, secondary unit without a ratio, or ratio without a secondary unit.
            var msgs = new List<string>
            {
                Unit == null ? "واحد وارد نشده است".Translate() : null,
                SecondaryUnit != null && SecondaryUnit.ID == Unit.ID
                    ? "واحد اندازه گيري با واحد فرعي يکسان است".Translate()
                    : null,
                SecondaryUnit != null && UnitRatio == 0 ? "نسبت تبديل واحدها نامشخص است".Translate() : null,
                SecondaryUnit == null && UnitRatio != 0 ? "واحد فرعي نامشخص است".Translate() : null
            };

            if (!IsNew)
            {
                var docs = "";
                /* 
                 * بررسی معتبر بودن واحدهاي اندازه گیري و فرعی استفاده شده در مستندات
                 */
                var notInCnd = Condition.Merge(Condition.MakeNumeric("{0}.Good", ID),
                                 Condition.MakeNotInNumeric("{0}.Unit",
                                                            UnitID,
                                                            CGoodMgr.Instance().UseSecondaryUnit ? SecondaryUnit?.ID ?? 0 : 0), true);

                foreach (var goodDo in CGoodMgr.Instance().GoodDocItemList)
                {
                    // Document types without class metadata in the session factory are skipped.
                    if (s.GetSessionImplementation().Factory.GetClassMetadata(goodDo) == null)
                        continue;
                    if (Exist(goodDo, notInCnd))
                        docs = CalrenorString.ConcatNonEmpty(", ", docs, goodDo.GetCustomAttribute<TagDescriptionAttribute>()?.Description?.Translate() ?? goodDo.Name);
                }

                if (!CalrenorOther.Empty(docs))
                    msgs.Add("به دليل مغايرت با اطلاعات موجود تغيير واحدهاي کالا امکان پذير نيست : {0}".Translate(docs));
            }
            var msg = CalrenorString.ConcatNonEmpty(", ", msgs);
            // Throws only when asException is true; OnValidate passes false and collects the
            // message, while propagateUnitChange passes true.
            if (!CalrenorOther.Empty(msg, false) && asException)
                throw new Exception(msg);
            return msg;
        }



        /// <summary>
        /// Converts a quantity in the given unit by dividing by UnitRatio when it is the
        /// secondary unit; any unit other than the two throws.
        /// </summary>
        public double CalculateQty(CGoodUnit xGoodUnit, double xQty)
        {
            if (Unit.ID == xGoodUnit.ID)
                return xQty;
            // Example: UnitRatio 12 and 24 in the secondary unit give 2.
            if (SecondaryUnit != null && SecondaryUnit.ID == xGoodUnit.ID)
                return xQty / UnitRatio;
            throw new Exception("واحد {0} براي کالاي {1} معتبر نيست".Translate(xGoodUnit.Name, Name));
        }

        private void propagateUnitChange(ISession s)
        {
            // Nothing to do when neither unit nor the ratio changed; a new good is still checked by
            // ValidateUnit but has no document rows to rewrite.
            if (!IsNew && !IsDirty("Unit") && !IsDirty("SecondaryUnit") && !IsDirty("UnitRatio"))
                return;
            // Throws on invalid units, which aborts the update before any document rows are
            // rewritten.
            ValidateUnit(s, true);
            if (IsNew)
                return;

            // The stored good is compared with this one, and no rows are rewritten when the main
            // unit, secondary unit and ratio all match it.
            var oldGood = (IGood)Get(typeof(IGood), ID);
            if (Unit.ID == oldGood.Unit.ID &&
                (SecondaryUnit == null && oldGood.SecondaryUnit == null ||
                 SecondaryUnit != null && oldGood.SecondaryUnit != null && SecondaryUnit.ID == oldGood.SecondaryUnit.ID) &&
                UnitRatio == oldGood.UnitRatio)
                return;

            // Main-unit rows get Qty = InputQty; secondary-unit rows get Qty = InputQty / ratio,
            // e.g. InputQty 24 with ratio 12 gives 2. Only rows whose Qty differs are updated.
            var unitSql = "Update {0} Set Qty=InputQty Where GoodID = @GoodID And UnitID=@UnitID And Qty<>InputQty";
            string secondaryUnitSql = null;
            if (SecondaryUnit != null)
                secondaryUnitSql = "Update {0} Set Qty=InputQty/@UnitRatio Where GoodID =@GoodID And UnitID=@SecondaryUnitID And Qty<>(InputQty/@UnitRatio)";

            var factory = s.GetSessionImplementation().Factory;
            foreach (var docType in CGoodMgr.Instance().GoodDocItemList)
            {
                // Document types without an entity persister are skipped; otherwise the persister
                // supplies the table name put into the SQL.
                var persister = (AbstractEntityPersister)factory.TryGetEntityPersister(docType.ToString());
                if (persister == null)
                    continue;
                var tableName = persister.TableName;
                // The good table is found through the first implementor of the type of the
                // document's Good property.
                var goodTableName = ((AbstractEntityPersister)factory.GetEntityPersister(factory.GetImplementors(docType.GetProperty("Good").PropertyType.ToString()).First())).TableName;

                var cmd = s.Connection.CreateCommand();
                cmd.CommandText = string.Format(unitSql, tableName, goodTableName);
                addParameter(cmd, "@GoodID", ID);
                addParameter(cmd, "@UnitID", Unit.ID);
                // Each raw command is enlisted in the session's transaction, so it commits or
                // rolls back together with the save.
                s.Transaction.Enlist(cmd);
                cmd.ExecuteNonQuery();
                if (SecondaryUnit != null)
                {
                    cmd = s.Connection.CreateCommand();
                    cmd.CommandText = string.Format(secondaryUnitSql, tableName, goodTableName);
                    addParameter(cmd, "@GoodID", ID);
                    addParameter(cmd, "@SecondaryUnitID", SecondaryUnit.ID);
                    addParameter(cmd, "@UnitRatio", UnitRatio);
                    s.Transaction.Enlist(cmd);
                    cmd.ExecuteNonQuery();
                }
            }

            // The log text reads "[description] from [old unit, equal to ratio and secondary unit]
            // to [new unit, ...]", with the secondary part left out when there is no secondary
            // unit.
            var desc = "[" + LogDescription + "]";
            desc += " از [".Translate() + oldGood.Unit.Name +
                    (oldGood.SecondaryUnit != null ? " معادل ".Translate() + oldGood.UnitRatio + " " + oldGood.SecondaryUnit.Name : null) + "]";
            desc += " به [".Translate() + Unit.Name +
                    (SecondaryUnit != null ? " معادل ".Translate() + UnitRatio + " " + SecondaryUnit.Name : null) + "]";
            Log.AddLog(LogSystem, "واحدهاي کالا".Translate(), LogDocDate, LogDocNo, desc, ELogAction.None, null, s);
        }

        private static void addParameter(System.Data.IDbCommand xCommand, string xName, object xValue)
        {
            // Builds a named parameter through the provider-neutral IDbCommand API.
            var p = xCommand.CreateParameter();
            p.ParameterName = xName;
            p.Value = xValue;
            xCommand.Parameters.Add(p);
        }

        public static void UpdateBarcodes(int id)
        {
            var dbs = new DBSession(false);
            // Loads the good in a writable session, updates its barcode text and commits.
            GetX<CGood>(dbs, id).UpdateBarcodes(dbs.Session);
            dbs.Commit();
        }

        public void UpdateBarcodes()
        {
            var dbs = new DBSession(false);
            UpdateBarcodes(dbs.Session);
            dbs.Commit();
        }

        public void UpdateBarcodes(ISession s)
        {
            // Does nothing unless the barcode setting is on.
            if (!CGoodMgr.Instance().UseBarcode)
                return;
            IEnumerable<CBatch> batches;
            // Uses the in-memory batches when there are any; otherwise the batches are read from
            // the store.
            if (Batches.Count > 0)
                batches = Batches;
            else
                batches = GetList<CBatch>(s, "{0}.Good.ID=" + ID, false);
            // Newest batch first, each barcode trimmed, joined by ", "; e.g. batch 8 "B " and
            // batch 3 "A" give "B, A". Convert.ToString turns a null barcode into an empty entry.
            var barcodes = string.Join(", ", batches.OrderByDescending(b => b.ID)
                                                    .Select(b => Convert.ToString(b.Barcode).Trim()));
            // The good is saved only when the joined text differs from the stored Barcodes.
            if (barcodes != Barcodes)
            {
                Barcodes = barcodes;
                s.Save(this);
            }
        }

        public static IGood GetByCode(long xCode)
        {
            var dbs = new DBSession(false);
            var good = Get<IGood>("{0}.Code=" + xCode);
            dbs.Close();
            return good;
        }

        /// <summary>
        /// Looks up by code within the caller's session.
        /// </summary>
        public static IGood GetByCode(DBSession dbs, long xCode)
        {
            return Get<IGood>(dbs, "{0}.Code=" + xCode);
        }

        public static IGood GetByName(string xName)
        {
            // Single quotes are doubled before the name is embedded in the condition, e.g. O'Neil
            // becomes 'O''Neil'.
            return Get<IGood>("{0}.Name='" + xName?.Replace("'", "''") + "'");
        }

        /// <summary>
        /// Returns the matches as an untyped IList.
        /// </summary>
        public static IList GetList(string cnd)
        {
            return (IList)GetList<IGood>(cnd, false);
        }
    }
}
