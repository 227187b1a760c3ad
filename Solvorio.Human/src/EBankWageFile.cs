/*
 * Enumerates the bank wage-file kinds, with None as the zero default.
 */
namespace Solvorio.Human
{
    public enum EBankWageFile { None, MeliSiba, Sepah, SepahGolden, Tejarat, Saman, MellatJam, MehrIran, Pasargad, MellatInt, Keshavarzi, Saderat, ToseeTaavon }
}
