/*
 * Holds the working state of a calculator in two parallel public classes, one over double and one
 * over System.Numerics.Complex, with the same field names and flags. Each constructor only resets
 * values; no behaviour is defined here, so any code that computes reads and writes these fields
 * directly.
 */
using System.Numerics;

namespace fx_parser
{
    public class FxCalculator
    {
        public double current_value;
        public double operand;
        public double strich;
        public double punkt;
        public double potenz;
        public double basis;
        public double exponent;
        public char punkt_operation;
        public char strich_operation;
        public bool strich_gesetzt;
        public bool punkt_gesetzt;
        public bool init;
        public bool fx;
        public bool px;
        public bool deg_rad;
        public int Funktion;
        /// <summary>
        /// Not every field is set here: potenz, px, deg_rad and Funktion keep C# defaults (0,
        /// false, 0), so a caller relying on them gets those values.
        /// </summary>
        public FxCalculator()
        {
            init = true;
            fx = false;
            operand = 0;
            strich = 0;
            punkt = 0;
            strich_gesetzt = false;
            punkt_gesetzt = false;
            current_value = 0;
            punkt_operation = 'x';
            strich_operation = 'x';
            basis = 0;
            exponent = 0;
        }
    }
    /*************complex numbers ************************/
    public class ComplexFxCalculator
    {
        public Complex current_value;
        public Complex operand;
        public Complex strich;
        public Complex punkt;
        public Complex potenz;
        public Complex basis;
        public Complex exponent;
        public char punkt_operation;
        public char strich_operation;
        public bool strich_gesetzt;
        public bool punkt_gesetzt;
        public bool init;
        public bool fx;
        public bool px;
        public bool deg_rad;
        public int Funktion;

        /// <summary>
        /// Matches FxCalculator field for field, with Complex in place of double.
        /// </summary>
        public ComplexFxCalculator()
        {
            init = true;
            fx = false;
            // The integer 0 converts implicitly to Complex as 0 + 0i, equal to Complex.Zero.
            operand = 0;
            strich = 0;
            punkt = 0;
            strich_gesetzt = false;
            punkt_gesetzt = false;
            current_value = 0;
            punkt_operation = 'x';
            strich_operation = 'x';
            basis = 0;
            exponent = 0;
        }
    }
}
