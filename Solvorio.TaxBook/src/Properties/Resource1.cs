// Plain stand-in for the part's image resources (Resource1.resx): the two logos that head the VAT declaration are not
// in the repository, so each is a blank picture of the header's size.
namespace Solvorio.TaxBook.Properties
{
    using System.Drawing;

    internal class Resource1
    {
        internal static Bitmap اداره_ارزش_افزوده => new Bitmap(64, 64);

        internal static Bitmap سازمان_امور_مالیاتی => new Bitmap(64, 64);
    }
}
