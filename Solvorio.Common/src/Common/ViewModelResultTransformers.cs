// NHibernate result transformers that turn query rows into ViewModel, BViewModel, CViewModel and TextValue objects.
using System.Collections;
using NHibernate.Transform;

namespace Solvorio.Common
{
    /// <summary>
    /// Each column is stored under its alias, or under its position when the select gives none.
    /// </summary>
    public class AliasToViewModelResultTransformer : IResultTransformer
    {
        public object TransformTuple(object[] tuple, string[] aliases)
        {
            var result = New();
            for (var i = 0; i < tuple.Length; i++)
                Set(result, aliases[i] ?? i.ToString(), tuple[i]);
            return result;
        }

        public IList TransformList(IList collection) => collection;

        protected virtual ViewModel New() => new ViewModel();

        protected virtual void Set(ViewModel row, string alias, object value) => row[alias] = value;
    }

    /// <summary>
    /// The ID and IsIdle columns fill the row's own properties.
    /// </summary>
    public class AliasToBViewModelResultTransformer : AliasToViewModelResultTransformer
    {
        protected override ViewModel New() => new BViewModel();

        protected override void Set(ViewModel row, string alias, object value)
        {
            if (!BViewModel.SetCustomProps((BViewModel)row, alias, value))
                row[alias] = value;
        }
    }

    public class AliasToCViewModelResultTransformer : AliasToViewModelResultTransformer
    {
        protected override ViewModel New() => new CViewModel();

        protected override void Set(ViewModel row, string alias, object value)
        {
            if (!CViewModel.SetCustomProps((CViewModel)row, alias, value))
                row[alias] = value;
        }
    }

    /// <summary>
    /// Reads the columns aliased Text and Value; without those aliases the first column is the
    /// text and the second the value.
    /// </summary>
    public class TextValueResultTransformer : IResultTransformer
    {
        public object TransformTuple(object[] tuple, string[] aliases)
        {
            var result = new TextValue();
            for (var i = 0; i < tuple.Length; i++)
            {
                if (aliases[i] == nameof(TextValue.Value) || (aliases[i] != nameof(TextValue.Text) && i == 1))
                    result.Value = tuple[i];
                else if (aliases[i] == nameof(TextValue.Text) || (aliases[i] != nameof(TextValue.Value) && i == 0))
                    result.Text = System.Convert.ToString(tuple[i]);
            }
            return result;
        }

        public IList TransformList(IList collection) => collection;
    }
}
