/*
 * Templates for asset groups, arranged as a tree through Parent and importable from an XML file.
 * The list methods each open their own DBSession, run one query ordered by the trimmed Code, and
 * close the session. SaveFromXml deserializes the whole file first, links children to parents by
 * ParentCode, and only then saves and commits everything. Parent is excluded from XML, so the tree
 * exists in the file only through ParentCode.
 */
#region using

using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Solvorio.Common;

#endregion

namespace Solvorio.Asset
{
	public class CAssetGroupTemplate
	{
		#region Lists

		public static IList<CAssetGroupTemplate> GetRootList()
		{
			DBSession lDbs = new DBSession(false, true);
			// Roots are the templates with no Parent. ltrim ordering sorts codes as text, not as
			// numbers.
			IList<CAssetGroupTemplate> lList = lDbs.GetList<CAssetGroupTemplate>("from CAssetGroupTemplate g Where g.Parent is null order by ltrim(g.Code)");
			lDbs.Close();
			return lList;
		}

		public IList<CAssetGroupTemplate> GetChildList()
		{
			DBSession lDbs = new DBSession(false, true);
			// Children are found by their parent's ID, so this only finds rows after the parent
			// has been saved and has a real ID.
			IList<CAssetGroupTemplate> lList = lDbs.GetList<CAssetGroupTemplate>("from CAssetGroupTemplate g Where g.Parent.ID=" + ID.ToString() + " order by ltrim(g.Code)");
			lDbs.Close();
			return lList;
		}

		#endregion

		#region Import

		public static void SaveFromXml(string fileName)
		{
			// The file must hold a serialized array of templates. Every element is loaded into
			// memory before any linking happens.
			IList lTemplates = (IList)Serializer.Deserialize(typeof(CAssetGroupTemplate[]), File.ReadAllText(fileName));
			DBSession lDbs = new DBSession(false, true);
			foreach (CAssetGroupTemplate lTemplate in lTemplates)
			{
				// A ParentCode of 0 marks a root, which keeps a null Parent. A nonzero code with
				// no matching template also leaves Parent null.
				if (lTemplate._ParentCode != 0)
				{
					// Scans the full list for each template. If several templates share a Code,
					// the last match wins.
					foreach (CAssetGroupTemplate lParent in lTemplates)
					{
						if (lTemplate._ParentCode == lParent.Code)
							lTemplate.Parent = lParent;
					}
				}
			}
			// Saving starts only after all parents are linked, so every template already has its
			// final Parent when it is saved.
			foreach (CAssetGroupTemplate lTemplate in lTemplates)
				lDbs.Save(lTemplate);
			lDbs.Commit();
		}

		#endregion

		#region Properties

		int id;
		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		long code;
		public long Code
		{
			get { return code; }
			set { code = value; }
		}

		CAssetGroupTemplate parent;
		[XmlIgnore]
		public CAssetGroupTemplate Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		/// <summary>
		/// Stored as int and compared with the long Code through widening, so parent codes above
		/// the int range cannot be written here.
		/// </summary>
		int _parentCode;
		[XmlElement("ParentCode")]
		public int _ParentCode
		{
			get { return _parentCode; }
			set { _parentCode = value; }
		}

		string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		EDepreciationMethod depreciationMethod;
		[XmlElement("Method")]
		public EDepreciationMethod DepreciationMethod
		{
			get { return depreciationMethod; }
			set { depreciationMethod = value; }
		}

		/// <summary>
		/// Returns a fixed label for the three known methods and null for any other enum value.
		/// </summary>
		public string DepreciationMethodText
		{
			get
			{
				switch (DepreciationMethod)
				{
					case EDepreciationMethod.Direct:
						return "مستقيم";
					case EDepreciationMethod.Descending:
						return "نزولي";
					case EDepreciationMethod.None:
						return "ندارد";
					default:
						return null;
				}
			}
		}

		double depreciationValue;
		/// <summary>
		/// In XML this value appears under the element name Cost.
		/// </summary>
		[XmlElement("Cost")]
		public double DepreciationValue
		{
			get { return depreciationValue; }
			set { depreciationValue = value; }
		}

		#endregion
	}
}
