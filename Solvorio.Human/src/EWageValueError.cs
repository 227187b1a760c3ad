/*
 * Each error is a distinct bit, so several can be ORed together.
 */
namespace Solvorio.Human
{
    public enum EWageValueError { None = 0, OutOfRangeValue = 0x01, EmptyValue = 0x02, InvalidStartBmrk = 0x04, InvalidEndBmrk = 0x08 }
}
