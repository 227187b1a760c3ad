// Job 004.11: bindable collections (BindingSet, BindingSetType, PersistentBindingSet, CSortableBindingList).
using System.ComponentModel;
using System.Reflection;
using NHibernate.Persister.Collection;
using NHibernate.Type;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

public class Job004_11Tests
{
    public class Item
    {
        public int No { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The collection persister NHibernate hands a loading set: only its collection type, the one HBFactory maps an
    /// ISet with (BindingSetType), is answered.
    /// </summary>
    public class Persister : DispatchProxy
    {
        public static ICollectionPersister Create()
        {
            var p = Create<ICollectionPersister, Persister>();
            ((Persister)(object)p).type = new CustomCollectionType(typeof(BindingSetType<Item>), "Doc.Items", null);
            return p;
        }

        CollectionType type;

        protected override object Invoke(MethodInfo method, object[] args) =>
            method.Name == "get_CollectionType" ? type : throw new NotSupportedException(method.Name);
    }

    static readonly Item a = new() { No = 1, Name = "a" }, b = new() { No = 2, Name = null }, c = new() { No = 3, Name = "c" };

    [Fact]
    public void Job004_11()
    {
        // An entity's ISet property holds a BindingSet; NHibernate wraps it when the entity is saved.
        ISet<Item> items = new BindingSet<Item>();
        Assert.True(items.Add(a));
        Assert.True(items.Add(c));
        Assert.True(items.Add(b));
        Assert.False(items.Add(a));
        var persistent = new BindingSetType<Item>().Wrap(null, items);
        Assert.IsType<PersistentBindingSet<Item>>(persistent);

        // Sorting the entity's set sorts the bound list behind the wrapper.
        ((ISet<Item>)persistent).ApplySort(nameof(Item.No), ListSortDirection.Descending);
        var bound = BindingSet<Item>.ConvertFrom((ISet<Item>)persistent);
        Assert.Same(items, bound);
        Assert.Equal(new[] { 3, 2, 1 }, bound.Select(x => x.No));
        Assert.True(bound.IsSorted);
        Assert.Throws<ArgumentException>(() => bound.ApplySort("Missing", ListSortDirection.Ascending));
    }

    [Fact]
    public void Job004_11_LoadedSetTracksChanges()
    {
        // Loading: NHibernate asks BindingSetType for the set and fills it; later changes mark the collection dirty.
        var loaded = new PersistentBindingSet<Item>(null);
        var persister = Persister.Create();
        loaded.BeforeInitialize(persister, 2);
        loaded.BeginRead();
        loaded.EndRead(persister);
        var bound = BindingSet<Item>.ConvertFrom(loaded);
        Assert.False(loaded.IsDirty);

        Assert.True(bound.Add(a));
        Assert.False(bound.Add(a));
        Assert.True(loaded.IsDirty);
        Assert.Equal(new[] { a }, loaded);

        // Clearing the set is a change that is saved too.
        loaded.ClearDirty();
        bound.Clear();
        Assert.True(loaded.IsDirty);
        Assert.Empty(loaded);
    }

    [Theory]
    [InlineData(ListSortDirection.Ascending, new[] { 2, 1, 3 })]
    [InlineData(ListSortDirection.Descending, new[] { 3, 1, 2 })]
    public void Job004_11_SortableList(ListSortDirection direction, int[] order)
    {
        // A grid's list of any rows sorts by a property of the rows; a missing value sorts first.
        var list = new CSortableBindingList(new[] { a, b, c });
        var resets = 0;
        list.ListChanged += (s, e) => resets += e.ListChangedType == ListChangedType.Reset ? 1 : 0;
        list.ApplySort(nameof(Item.Name), direction);

        Assert.Equal(order, list.Cast<Item>().Select(x => x.No));
        Assert.Equal(1, resets);
        Assert.Throws<ArgumentException>(() => list.ApplySort("Missing", direction));
    }
}
