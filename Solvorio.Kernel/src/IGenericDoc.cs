/*
 * Declares the kind-and-status contract of generic documents and three IDocumentSummury
 * implementations that give a document number, kind, date, comments and debit/credit sums in one
 * shape. CGenLdSummary wraps a CGenLd, CDocSummary wraps a CGenericDoc, and CGenDocSummary holds
 * plain values. All three build DocKindTitle and DocNoKind the same way. Only CGenDocSummary keeps
 * a DocKind that is assigned to it.
 */
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Resource;
using System;

namespace Solvorio.Kernel
{
    /// <summary>
    /// The kind and status that every generic document (CGenericDoc) carries.
    /// </summary>
    public interface IGenericDoc
    {
        EDocKind DocKind { get; set; }
        EDocStatus DocStatus { get; set; }
    }

    public class CGenLdSummary: IDocumentSummury
    {
        private CGenLd _genLd;

        public int ID {get; set;}
        public int GNO {
            get
            {
                return GenLdNo;
            } 
        }
        public int GenLdNo
        {
            get
            {
                // Returns 0 while no CGenLd is attached.
                return (_genLd != null) ? _genLd.GenLdNo : 0;
            }            
        }
        public int GenLdID {
            get
            {
                return (_genLd != null) ? _genLd.ID : 0;
            }
            // Assigning an ID before any CGenLd exists creates an empty one to hold it, so a
            // loader can set GenLdID without a full object.
            set
            {
                if (_genLd == null)
                    _genLd = new CGenLd();
                _genLd.ID = value;
            }
        }
        public int GenLdRefNo 
        {
            get
            {
                // Always 0 for this summary type.
                return 0;
            }
        }

        public CGenLd GenLd
        {
            get {
                return _genLd;
            }
            set {
                _genLd = value;
            }
        }

        /// <summary>
        /// GenLd must be set before DocKind is read; the setter discards the value.
        /// </summary>
        public EDocKind DocKind { get { return GenLd.DocKind; } set {  } }
        public string DocKindTitle
        {
            get { return DocKind == EDocKind.Branch2 ? "شعبه دو".Translate() : ""; }
        }
        public string DocKindNum
        {
            get { return ((int)DocKind).ToString(); }
        }

        /// <summary>
        /// GNO 15 with Branch2 gives "15" followed by the translated branch title. For other kinds
        /// the trailing space is trimmed, leaving "15".
        /// </summary>
        public string DocNoKind
        {
            get { return (GNO.ToString() + " " + DocKindTitle).Trim(); }
        }

        /// <summary>
        /// مجموع بدهکار
        /// </summary>
        public double DebitSum {get; set;}
        /// <summary>
        /// مجموع بستانکار
        /// </summary>
        public double CreditSum {get; set;}
        public string Date
        {
            get
            {
                // Empty text when no CGenLd is attached.
                if (GenLd == null)
                    return "";
                return GenLd.Date;
            }
        }

        public string Comments
        {
            get
            {
                return "";
            }
        }
    }

    public class CDocSummary : IDocumentSummury
    {
        public int ID { get; set; }

        /// <summary>
        /// GNO, GenNo, DocKind, Date and Comments read Doc directly and need it set. GenLdRefNo and
        /// GenLdID fall back to 0 when Doc is null.
        /// </summary>
        public int GNO
        {
            get
            {
                return Doc.GenNo;
            }
        }

        public CGenericDoc Doc { get; set; }

        public int GenNo
        {
            get
            {
                return Doc.GenNo;
            }
        }

        public int GenLdRefNo
        {
            get
            {
                return (Doc != null) ? Doc.GenLdRefNo : 0;
            }
        }
        /// <summary>
        /// Returns the wrapped document's own ID.
        /// </summary>
        public int GenLdID
        {
            get
            {
                return (Doc != null) ? Doc.ID : 0;
            }
        }

        public EDocKind DocKind { get { return Doc.DocKind; } set { } }
        public string DocKindTitle
        {
            get { return DocKind == EDocKind.Branch2 ? "شعبه دو".Translate() : ""; }
        }
        public string DocKindNum
        {
            get { return ((int)DocKind).ToString(); }
        }

        public string DocNoKind
        {
            get { return (GNO.ToString() + " " + DocKindTitle).Trim(); }
        }

        /// <summary>
        /// مجموع بدهکار
        /// </summary>
        public double DebitSum { get; set; }
        /// <summary>
        /// مجموع بستانکار
        /// </summary>
        public double CreditSum { get; set; }
        public string Date
        {
            get
            {
                return Doc.DocDate;
            }
        }

        public string Comments
        {
            get
            {
                return Doc.Comments;
            }
        }
    }

    /// <summary>
    /// Plain-value variant: the caller sets every field, and DocKind stores whatever is assigned.
    /// </summary>
    public class CGenDocSummary : IDocumentSummury
    {
        public int ID {get; set;}
        public int GNO
        {
            get
            {
                return GenNo;
            }
        }
        public double DebitSum { get; set; }
        public double CreditSum { get; set; }

        public int GenNo { get; set; }
        public int GenLdRefNo { get; set; }
        public int GenLdID { get; set; }
        public EDocKind DocKind { get; set; }
        public string DocKindTitle
        {
            get { return DocKind == EDocKind.Branch2 ? "شعبه دو".Translate() : ""; }
        }
        public string DocKindNum
        {
            get { return ((int)DocKind).ToString(); }
        }

        public string DocNoKind
        {
            get { return (GNO.ToString() + " " + DocKindTitle).Trim(); }
        }
        public string Date { get; set; }
        public string Comments
        {
            get
            {
                return "";
            }
        }
    }

}
