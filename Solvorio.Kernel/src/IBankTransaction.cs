// Marks the documents and lines that move money through a bank account (receipts, payments, drawn cheques).
namespace Solvorio.Kernel
{
    public interface IBankTransaction
    {
    }
}
