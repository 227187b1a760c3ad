/*
 * Builds a log-browsing side view on a form field container. When xBizID is 0 it first adds filter
 * lists and ranges for system, user, action, event date and number, document type, and document
 * date and number. In every case it then adds a "Master" grid and a requery handler that turns the
 * container's state into a Log.GetListAsync call. The systems and action lists built at the start
 * are shared by the filter fields and the requery closure. A nonzero xBizID skips the filters and
 * limits results to an ObjectID condition built from xBizID and xNodeID.
 */
using Solvorio.Common;
using Solvorio.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.AccessControl
{
    public static class FormFieldExtensions
    {
        /// <summary>
        /// xBizID of 0 selects user-driven filtering; any other value fixes the query to the given
        /// business and node IDs and adds no filter fields.
        /// </summary>
        public static IFormFieldContainer AddLogsSideView(this IFormFieldContainer source, int xBizID, int xNodeID)
        {
            // The leading entry has a null system name, so its lookup value is null; on requery a
            // null Systems value is passed on as an empty string.
            var systems = new List<ISystem>() { new CSystem(null, "همه سيستم ها".Translate()) };
            systems.AddRange(AccessMgr.Instance().GetSystems());
            
            // Every ELogAction except None becomes an entry whose value is the enum's integer.
            var Actions = new List<TextValue>();
            foreach (ELogAction action in Enum.GetValues(typeof(ELogAction)))
                if (action != ELogAction.None)
                    Actions.Add(new TextValue(Log.GetActionTitle(action), (int)action));
            // This entry's value 0 is turned into -1 on requery, so selecting it sends the same
            // action argument as leaving Action empty.
            Actions.Add(new TextValue("غيره".Translate(), 0));

            // The requery handler tests the same condition, so it reads these fields by name only
            // when they were added here.
            if (xBizID == 0)
            {
                // The event date range starts at today's Shamsi date with an empty upper bound.
                source
                    .AddList("Systems", "سيستم".Translate(), "", new LookupInfo
                    {
                        ValueMember = nameof(TextValue.Value),
                        DisplayMember = nameof(TextValue.Text),
                        MultiSelect = false,
                        DataSource = systems.Select(x => new TextValue
                        {
                            Text = x.Title,
                            Value = x.Name
                        }).ToList(),
                    }, 0)
                    .AddList("AppUser", "كاربر".Translate(), info: new LookupInfo
                    {
                        ValueMember = nameof(TextValue.Value),
                        DisplayMember = nameof(TextValue.Text),
                        MultiSelect = false,
                        DataSource = Log.GetUserTitles(),
                    })
                    .AddList("Action", "نوع".Translate(), info: new LookupInfo
                    {
                        ValueMember = nameof(TextValue.Value),
                        DisplayMember = nameof(TextValue.Text),
                        MultiSelect = false,
                        DataSource = Actions,
                    })
                    .Add(new FormField { Type = FormFieldType.DateRange, Name = "DocDateLog",                         IsRange = true, Title = $"{"تاريخ".Translate()} {"رخداد".Translate()}",    Value = new object[] { CalrenorDateTime.ShamsiToday(), "" }, })
                    .Add(new FormField { Type = FormFieldType.NumberRange, Name = "DocNoLog",                         IsRange = true, Title = $"{"شماره".Translate()} {"رخداد".Translate()}", })
                    .AddList("Events", "مستند".Translate(), "", new LookupInfo
                    {
                        ValueMember = nameof(TextValue.Value),
                        DisplayMember = nameof(TextValue.Text),
                        MultiSelect = false,
                        DataSource = Log.GetDocTitles().Select(x => new TextValue
                        {
                            Text = x,
                            Value = x
                        }).ToList(),
                    }, 0)
                    .Add(new FormField { Type = FormFieldType.DateRange, Name = "DocDate",      IsRange = true, Title = $"{"تاريخ".Translate()} {"مستند".Translate()}" })
                    .Add(new FormField { Type = FormFieldType.NumberRange, Name = "DocNo",      IsRange = true, Title = $"{"شماره".Translate()} {"مستند".Translate()}" });
            }

            // The view and the requery handler are attached in both modes.
            return source
                .AddView(new FormView { Name = "Master" }
                    .AddColumn(new ViewColumn("Time", "زمان".Translate(), typeof(string), 70))
                    .AddColumn(new ViewColumn("Date", "تاريخ".Translate(), typeof(string), 90))
                    .AddColumn(new ViewColumn("IPTitle", "آدرس IP".Translate(), typeof(string), 80))
                    .AddColumn(new ViewColumn("UserTitle", "كاربر".Translate(), typeof(string), 90, canDrag: true))
                    .AddColumn(new ViewColumn("ActionTitle", "نوع".Translate(), typeof(string), 70))
                    .AddColumn(new ViewColumn("DocTitle", "نوع رويداد".Translate(), typeof(string), 90))
                    .AddColumn(new ViewColumn("DocDate", "تاريخ رويداد".Translate(), typeof(string), 90))
                    .AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(string), 60)))
                .OnRequeryAsync(async fc =>
                {
                    // In custom query mode this container-built condition is used as is and the
                    // individual filter fields are ignored.
                    var condition = fc.GetCondition("{0}.ObjectID");

                    if (fc.CustomQueryMode)
                        return await Log.GetListAsync(condition);

                    if (xBizID == 0)
                    {
                        // An empty Action falls back to -1, giving "-1" and then -1; the trailing
                        // 0 entry yields 0, which the next call maps to -1 as well.
                        var vAction = int.Parse(string.Format("{0}", fc["Action"]?.Control?.Value ?? -1));
                        // string.Format turns null text filters into empty strings, and missing
                        // document-number bounds fall back to 0 before long.Parse, e.g. From 120
                        // with no To gives 120 and 0.
                        return await Log.GetListAsync(
                            systems: string.Format("{0}", fc["Systems"]?.Control?.Value ?? ""),
                            appUser: string.Format("{0}", fc["AppUser"]?.Control?.Value ?? ""),

                            action: vAction == 0 ? -1 : vAction,
                            docDateFrom1: string.Format("{0}", fc["DocDateLog"]?.Control?.FromValue),
                            docDateTo1: string.Format("{0}", fc["DocDateLog"]?.Control?.ToValue),
                            docType: string.Format("{0}", fc["Events"]?.Control?.Value),
                            docDateFrom: string.Format("{0}", fc["DocDate"]?.Control?.FromValue),
                            docDateTo: string.Format("{0}", fc["DocDate"]?.Control?.ToValue),
                            docNoFrom: long.Parse(string.Format("{0}", fc["DocNo"]?.Control?.FromValue ?? 0)),
                            docNoTo: long.Parse(string.Format("{0}", fc["DocNo"]?.Control?.ToValue ?? 0)));
                    }
                    // Replaces the container's condition, so in fixed-object mode the requery
                    // ignores anything the user selected.
                    condition = Condition.MakeInNumeric("{0}.ObjectID", xBizID, xNodeID);

                    return await Log.GetListAsync(condition);
                });
        }
    }
}
