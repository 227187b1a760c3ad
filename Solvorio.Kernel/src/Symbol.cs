/*
 * Holds a name, a numeric value and a PType, and prints as its name alone.
 */
using Solvorio.Resource;
using System.Windows.Forms;

namespace Solvorio.Kernel
{
    public struct Symbol
    {
        public string m_name;
        public double m_value;
        public PType m_type;

        override
        public string ToString()
        {
            return this.m_name;
        }
    }

}
