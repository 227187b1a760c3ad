/*
 * Concrete sale document appendix type inheriting everything from CAbstractSaleDocApx.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Sale
{
   public class CSaleDocApx : CAbstractSaleDocApx
   {

   }
}
