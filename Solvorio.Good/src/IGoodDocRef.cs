/*
 * Contract for financial documents with currency that carry goods lines. Items are enumerated
 * untyped and are created and added through the document, and center, place and project each come
 * with name and code-name readers.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Solvorio.Good
{
    public interface IGoodDocRef : IFinDoc, ICurrencyable
    {
        IEnumerable Items { get; }
        IGoodDocRefItem NewItem();
        void AddItem(IGoodDocRefItem item);

        Solvorio.Kernel.CCenter Center { get; set; }
        string CenterName { get; }
        string CenterCodeName { get; }
        Solvorio.Kernel.CPlace Place { get; set; }
        string PlaceName { get; }
        string PlaceCodeName { get; }

        CProject Project { get; set; }
        string ProjectName { get; }
        string ProjectCodeName { get; }

        IList<Type> OtherTypesForCalcRemainRefDocQTY(CGenericDoc refDoc);
    }
}
