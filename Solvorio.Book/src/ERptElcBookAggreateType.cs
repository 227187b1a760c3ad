/*
 * Lists the grouping choices None, GenLdNo, Daily and Monthly, each carrying its display text in a
 * Description attribute; the text for None is empty.
 */
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Common;
using NHibernate.SqlCommand;

using NHibernate.Criterion;
using NHibernate.Type;

public enum ERptElcBookAggreateType
{
    [System.ComponentModel.Description("")]
    None,
    [System.ComponentModel.Description("شماره سند")]
    GenLdNo,
    [System.ComponentModel.Description("روزانه")]
    Daily,
    [System.ComponentModel.Description("ماهانه")]
    Monthly
}
