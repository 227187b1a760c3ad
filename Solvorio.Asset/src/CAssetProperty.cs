/*
 * Describes one named, typed property slot of an asset group and guards it through NHibernate
 * lifecycle hooks. Validation needs a non-empty name that is unique within its group and a nonzero
 * length. Saving rejects a ValueIndex at or above the group's maximum property count, and updating
 * also rejects negative indexes. Clone copies the plain fields into a new instance.
 */
using System;
using System.Linq;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.AccessControl;
using NHibernate.Classic;
using NHibernate;

namespace Solvorio.Asset
{
    [GetOrNew("AssetGroup,ValueIndex,Name,Type", EGetOrNewMatchOptions.ExactlyOne)]
    public class CAssetProperty : CPersistable
    {
        /// <summary>
        /// Pairs each offered property type with a translated caption for selection lists; only
        /// Numeric and String appear.
        /// </summary>
        public static TextValue[] GetTypeTextValueList() {
            return new TextValue[] {
                new TextValue("عددي".Translate(), EAssetPropertyType.Numeric),
                new TextValue("متني".Translate(), EAssetPropertyType.String)
            };
        }

        public int ValueIndex { get; set; }
        public string Name { get; set; }
        public EAssetPropertyType Type { get; set; }
        public int Length { get; set; }
        public CAssetGroup AssetGroup { get; set; }

        public override void OnValidate(ISession s) {
            base.OnValidate(s);
            if (CalrenorOther.Empty(Name))
                AddValidationException("عنوان وارد نشده است".Translate());
            else if (AssetGroup.Properties.Any( x => (object)x != this && x.Name?.Trim() == Name.Trim() ))
                AddValidationException("عنوان مشخصه " + Name + " تكراري است");
            if (Length == 0)
                AddValidationException("طول وارد نشده است".Translate());
        }

        public override LifecycleVeto OnSave(ISession s) {
            // Only the upper bound is checked on save: with MaxPropertyCount 10, index 10 throws
            // and 9 passes.
            if (ValueIndex >= CAssetGroup.MaxPropertyCount)
                throw new Exception("تعداد مشخصه ها از حد مجاز " + CAssetGroup.MaxPropertyCount +
                                    " بيشتر است");
            return base.OnSave(s);
        }
        public override LifecycleVeto OnUpdate(ISession s) {
            // The base hook runs first, then the range check; a throw aborts the update whatever
            // veto the base returned.
            var r = base.OnUpdate(s);
            if (ValueIndex < 0 || ValueIndex >= CAssetGroup.MaxPropertyCount)
                throw new Exception("Illegal ValueIndex");
            return r;
        }
        public override LifecycleVeto OnDelete(ISession s) {
            return base.OnDelete(s);
        }

        /// <summary>
        /// The clone refers to the same AssetGroup object rather than a copy of it.
        /// </summary>
        public CAssetProperty Clone() {
            return new CAssetProperty() {
                ValueIndex = this.ValueIndex,
                Name = this.Name,
                Type = this.Type,
                Length = this.Length,
                AssetGroup = this.AssetGroup,
            };
        }
    }
}
