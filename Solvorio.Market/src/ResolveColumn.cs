/*
 * A column whose delegates get an object, initialise one from a ViewModel, validate it and return
 * a string, and resolve it; it also holds a factory.
 */
using Solvorio.Common;
using System;

namespace Solvorio.Market
{
    public class ResolveColumn : AbstractImportColumn
    {

        public string ObjectPropertyName { get; set; }

        public IFactory Factory { get; set;  }

        public Func<object, Object> GetObject;

        public Func<ViewModel, Object> Init;

        public Func<Object, ViewModel, string> Validate;

        public Action<Object, ViewModel> Resolve;

    }
}
