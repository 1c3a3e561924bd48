/*
 * Declares three field-only structs; as value types they copy on assignment, and unset fields
 * default to null strings and zero integers.
 */
using System.Numerics;

namespace fx_parser
{
    public struct arguments
    {
        public string name;
        public int length;
        public int position;
    }
    public struct Fraction
    {
        public string Numerator;
        public string Nenner;
    }
    public struct NumberToken
    {
        public int index;
        public int length;
        public string z_string;
        public string c_string;
    }
};
