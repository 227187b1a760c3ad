using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Sale {
  /// <summary>
  /// Binding set of invoice footer adjustment rows, typed to the abstract base so every concrete
  /// adjustment kind fits.
  /// </summary>
  public class SaleDocApxesType : BindingSetType<CAbstractSaleDocApx> {
  }

  /// <summary>
  /// فيلدي كه در خروجي PDF به عنوان پانويس استفاده مي شود
  /// </summary>
  public class PrintableFooterAttribute : Attribute {


    public PrintableFooterAttribute(string Title) {
      this.Title = Title;
    }

    public string Title { get; set; }
  }

}
