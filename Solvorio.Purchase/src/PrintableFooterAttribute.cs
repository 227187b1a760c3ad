/*
 * An attribute that carries a Title string, given through its constructor and settable afterwards.
 */
using System;

namespace Solvorio.Purchase {
    public class PrintableFooterAttribute : System.Attribute {
        public PrintableFooterAttribute(string Title){
            this.Title = Title;
        }
        public string Title{ get; set; }
    }
}
