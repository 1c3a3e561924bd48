/*
 * Command-line driver that reads option flags, compiles the formula argument and evaluates each
 * later argument as its own formula. Those results fill the formula's variables by position. It
 * then prints the error code, the result, any second root, derivatives and pole analysis.
 */
using System;
using System.Numerics;
using fx_parser;

// dotnet run --project example -- [-d] [-c] [-r CULTURE] FORMULA [VALUE...]
bool df = false, complex = false;
string region = "en-US";
int a = 0;
// Options are read only while an argument is exactly two characters and starts with a dash. The
// first other argument is the formula, and -r takes the next argument as the culture name.
for (; a < args.Length && args[a].StartsWith("-") && args[a].Length == 2; a++)
{
    if (args[a] == "-d") df = true;
    else if (args[a] == "-c") complex = true;
    else if (args[a] == "-r") region = args[++a];
    else break;
}
if (a >= args.Length)
{
    Console.WriteLine("usage: example [-d] [-c] [-r CULTURE] FORMULA [VALUE...]");
    return 1;
}

compreter fx = new compreter(df, complex, args[a], region);
for (int i = a + 1; i < args.Length; i++)
{
    compreter value = new compreter(df, complex, args[i], region);
    // Argument a+1 fills variable 0, a+2 fills variable 1, and so on.
    if (complex) fx.set_var_c(value.calculate_c(), i - a - 1);
    else fx.set_var(value.calculate(), i - a - 1);
}

Console.WriteLine("comp_error: " + fx.comp_error);
if (complex)
{
    Console.WriteLine("result: " + fx.calculate_c());
    if (fx.was_root) Console.WriteLine("second root: " + fx.root_result_c);
}
else
{
    Console.WriteLine("result: " + fx.calculate());
    if (fx.was_root) Console.WriteLine("second root: " + fx.root_result);
    if (args.Length > a + 1)
    {
        // Derivatives are taken at the first value, reparsed in real mode.
        double x = new compreter(df, false, args[a + 1], region).calculate();
        Console.WriteLine("derivative: " + fx.Derivative(x));
        Console.WriteLine("second derivative: " + fx.SecondDerivative(x));
    }
}

fx.pre_pol_analyse();
foreach (Fraction pol in fx.pol_point) Console.WriteLine("pole: " + pol.Numerator + " / " + pol.Nenner);
foreach (string tan in fx.tan_point) Console.WriteLine("tan: " + tan);
return 0;
