/*
 * Describes a Windows Forms dialog over a CRcvPayDoc that returns a DialogResult and lists
 * NewDocs.
 */
using System.Collections;
using System.Windows.Forms;

namespace Solvorio.Kernel
{
    public interface IRcvPayDocVU
    {
	    CRcvPayDoc Doc { get; set;}
	    IList NewDocs { get;}
	    DialogResult ShowDialog();
	}
}
