/*
 * Supports forms with several views by keeping the selected view's name in a CurrentView form
 * field. AddView appends views and, once there are two or more, adds a CurrentView list field
 * offering each view by title and name, preset to the default view's name. GetCurrentView resolves
 * that name back to a view, and SetCurrentView writes a chosen view's name into the field.
 */
using Solvorio.Common;
using Solvorio.Resource;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Common
{
    public class FormFieldHelper
    {
        #region Multivew Support

        public string GetCurrentViewName(FormFieldCollection fields)
        {
            return fields["CurrentView"]?.Control?.Value?.ToString();
        }
        public IFormView GetCurrentView(List<IFormView> views, string currentViewName)
        {
            // A name match through CalrenorEqual is tried first; failing that, the first view
            // flagged IsDefault is taken.
            var retval = views?.FirstOrDefault(a => a.Name.CalrenorEqual(currentViewName, true)) ?? views?.FirstOrDefault(a => a.IsDefault);
            // With neither a match nor a default, the first view is used only when there is a
            // single view or the name is empty; otherwise null is returned.
            if (retval == null)
                if (views?.Count > 0 && (views.Count <= 1 || currentViewName.Empty()))
                    retval = views[0];

            return retval;
        }
        public void SetCurrentView(List<IFormView> views, IFormView value, FormFieldCollection fields)
        {
            if (value != null && fields["CurrentView"] != null)
                fields["CurrentView"].Value = value.Name;
        }
        public List<IFormView> AddView(List<IFormView> views, IFormView view, FormFieldCollection fields)
        {
            if (views == null) views = new List<IFormView>();
            if (view != null)
            {
                views.Add(view);
                // AddList is called on every add after the first, each time with a list rebuilt
                // from all views so far.
                if (views?.Count > 1)
                {
                    var viewListItems = views.Select(v => new TextValue(v.Title, v.Name)).ToList();
                    fields.AddList("CurrentView", "نوع فهرست".Translate(), v => null,
                     new LookupInfo
                     {
                         DataSource = viewListItems,
                         ValueMember = "Value",
                         DisplayMember = "Text",
                         Columns = new ViewColumnCollection(new List<ViewColumn>
                                {
                                    new ViewColumn("Text", "عنوان".Translate(), typeof(string), true, 150,true)
                        })
                     }, views?.FirstOrDefault(a => a.IsDefault)?.Name ?? "");
                }
            }
            return views;
        }

        #endregion
    }
}
