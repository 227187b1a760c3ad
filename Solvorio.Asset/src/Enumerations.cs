/*
 * Declares the integer-coded enumerations of the asset module: transaction kinds, status and save
 * values, depreciation methods, ownership, current-status and permit-request codes, and a report
 * type. Most members carry a Description attribute holding display text, which code reading
 * System.ComponentModel descriptions can show in place of the member name. Apart from
 * EAssetPropertyType, every value is set explicitly, so reordering members does not change the
 * numbers they stand for.
 */
using Solvorio.Kernel;
using System;
using System.ComponentModel;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Asset
{
    /// <summary>
    /// No member is zero, so default(ETransType) is not a defined value.
    /// </summary>
    public enum ETransType
    {
        Arrival = 1, //ورود موقت                       

        ArrivalHM = 2, //ورود موقت کالاهای تحت حفاظتی

        TransmitIn = 3, //دریافت انتقالی - پردازشی

        TransmitOut = 4, //تحویل انتقالی - پردازشی 
        
        TrustIn=5, //دریافت اماني
        
        TrustOut = 6, //تحویل اماني

    }

    /// <summary>
    /// Each value is a separate bit (1, 2, 4, 8, 16, 32), so statuses can be combined with | and
    /// tested with &amp;, though the type has no Flags attribute; none of them is zero.
    /// </summary>
    public enum EAssetGoodAssetStatus : int
    {
        [Description("فعال")]
        Active = 0b_00001, //مشخص كردن ساير مشخصات مالهاي فعال در زمان ارائه فرم مفتاح
        [Description("كنار گذاري شده")]
        Asided = 0b_00010, //ثبت كنار گذاري در تردد اموال
        [Description("مستهلك")]
        Depreciated = 0b_00100, //استهلاك محاسبه شده است
        [Description("اسقاط")]
        Wasted = 0b_01000, //ثبت اسقاط در تردد اموال
        [Description("فروش رفته")]
        Sold = 0b_10000, //ثبت فروش در تردد اموال
        [Description("در حال تعمير")]
        Repair = 0b_100000 //ثبت در حال تعمير توسط واحد تعمير و نگهداري
    }

    /// <summary>
    /// Values are implicit: Numeric is 0 and String is 1, so inserting a member before them
    /// renumbers them.
    /// </summary>
    public enum EAssetPropertyType
    {
        Numeric,
        String
    }

    /// <summary>
    /// Draft is 1 and Confirm is 2, two distinct bits, and 0 matches neither.
    /// </summary>
    public enum EAssetGoodSaveStatus : int
    {
        [Description("پيش نويس")]
        Draft = 0b_01,
        [Description("تاييد")]
        Confirm = 0b_10
    }

    public enum EDepreciationMethod
    {
        Direct = 1, //خطي
        Descending = 2, //نزولي
        /// <summary>
        /// None is 0, the enum's default, so an unset field of this type reads as None.
        /// </summary>
        None = 0 //بدون استهلاك
    }

    /// <summary>
    /// The codes sit in the 13_001 to 13_004 block, and the underscores are only digit separators,
    /// so Purchase is 13001.
    /// </summary>
    public enum EOwnershipType
    {
        [Description("خريداري")]
        Purchase = 13_001,
        [Description("اهدايي")]
        Donative = 13_002,
        [Description("تمليكي")]
        Owned = 13_003,
        [Description("رسيده از شركت دولتي")]
        FromGov = 13_004
    }

    /// <summary>
    /// The member names repeat those of EOwnershipType, but the values here are 6901 and 6902, so
    /// converting between the two types by name changes the number.
    /// </summary>
    public enum EDivanray 
    {
        [Description("مقصر")]
        Purchase = 6_901,
        [Description("بدون تقصي")]
        Donative = 6_902
    }

    /// <summary>
    /// Each CSnn member equals 15_000 plus nn; for example, CS14 is 15014.
    /// </summary>
    public enum ECurrentStatus
    {
        [Description("در حال بهره برداري / موجود در انبار")]
        CS01 = 15_001,
        [Description("در حال بهره برداري - انتقالي")]
        CS02 = 15_002,
        [Description("در حال بهره برداري - بازگشت از اماني")]
        CS03 = 15_003,
        [Description("در حال بهره برداري - انتقالي از دستگاههاي ساير استانها")]
        CS04 = 15_004,
        [Description("داراي مجوز انتقال")]
        CS05 = 15_005,
        [Description("داراي مجوز انتقال استاني")]
        CS06 = 15_006,
        [Description("داراي مجوز اماني")]
        CS07 = 15_007,
        [Description("داراي مجوز فروش مازاد")]
        CS08 = 15_008,
        [Description("داراي مجوز فروش اقساط")]
        CS09 = 15_009,
        [Description("داراي مجوز حوادث")]
        CS10 = 15_010,
        [Description("انتقال به شركت دولتي")]
        CS11 = 15_011,
        [Description("انتقالي به خارج از استان")]
        CS12 = 15_012,
        [Description("فروش رفته")]
        CS13 = 15_013,
        [Description("حادثه ديده")]
        CS14 = 15_014,
        [Description("ارسال اماني")]
        CS15 = 15_015,
        [Description("داراي مجوز مقررات ويژه")]
        CS16 = 15_016,
        [Description("داراي مقررات تبصره هاي بودجه")]
        CS17 = 15_017,
        [Description("داراي مجوز حذف اموال غير قابل فروش")]
        CS18 = 15_018,
        [Description("حذف شده مقررات ويژه")]
        CS19 = 15_019,
        [Description("حذف شده تبصره هاي بودجه")]
        CS20 = 15_020,
        [Description("حذف اموال غير قابل فروش")]
        CS21 = 15_021
    }

    /// <summary>
    /// PR1 and PR2 are 1 and 2, while PR01 to PR08 are 17_001 to 17_008, so PR1 and PR01 are
    /// different values.
    /// </summary>
    public enum EPermitRequest
    {
        [Description("اعلام اوليه اموال غير مصرفي")]
        PR1 = 1,
        [Description("اعلام اوليه اموال در حكم مصرف")]
        PR2 = 2,
        [Description("درخواست مجوز انتقال بلاعوض")]
        PR01 = 17_001,
        [Description("درخواست مجوز انتقال اماني")]
        PR02 = 17_002,
        [Description("درخواست مجوز فروش")]
        PR03 = 17_003,
        [Description("درخواست مجوز حوادث")]
        PR04 = 17_004,
        [Description("درخواست مجوز حذف اموال غير قابل فروش")]
        PR05 = 17_005,
        [Description("درخواست مجوز مقررات ويژه")]
        PR06 = 17_006,
        [Description("درخواست مجوز تبصره هاي بودجه")]
        PR07 = 17_007,
        [Description("درخواست مجوز براي اصلاح مشخصات مال")]
        PR08 = 17_008     
    }

    /// <summary>
    /// Starts at 1 and has no zero member.
    /// </summary>
    public enum EAsideRepairRptType
    {
        [Description("كنار گذاري")]
        Aside = 1,
        [Description("تعمير")]
        Repair = 2
    }
}
