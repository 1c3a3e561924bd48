/*
 * xUnit tests that fix compreter behaviour: header-ordered variables, syntax rules, degree mode,
 * culture separators, compile error codes, complex evaluation, second square-root solutions,
 * derivatives and pole analysis strings.
 */
using System.Linq;
using System.Numerics;
using fx_parser;
using Xunit;

public class CompreterTests
{
    /// <summary>
    /// The two false flags turn off degree mode and complex mode.
    /// </summary>
    static compreter real(string function, string region = "en-US") => new compreter(false, false, function, region);

    [Fact]
    public void Real_evaluation_sets_values_in_header_order()
    {
        compreter fx = real("f(x,y)=2x+sin(y)^2");
        // With two header variables, indexes 0 and 1 return 0 and index 2 returns 1.
        Assert.Equal(0, fx.set_var(3, 0));
        Assert.Equal(0, fx.set_var(0, 1));
        Assert.Equal(1, fx.set_var(5, 2));
        Assert.NotEmpty(fx.compiled);
        // 2*3 + sin(0)^2 = 6, and once y is pi/2 the sine term adds 1, giving 7.
        Assert.Equal(6, fx.calculate(), 12);
        fx.set_var(System.Math.PI / 2, 1);
        Assert.Equal(7, fx.calculate(), 12);
    }

    /// <summary>
    /// Implicit products give (1+1)(2+1)2 = 12. Names ignore case, and 2^3^2 is 64, so SIN(PI/2)
    /// adds 1 to make 65. Unset variables are zero, which gives xy-x+1 = 1, so xy is one name.
    /// </summary>
    [Theory]
    [InlineData("2pi", 2 * System.Math.PI)]
    [InlineData("(1+1)(2+1)2", 12)]
    [InlineData("1e3+1.5e-2", 1000.015)]
    [InlineData("SIN(PI/2)+2^3^2", 65)]
    [InlineData("8/2*3-2*-3", 18)]
    [InlineData("f(x,xy)=xy-x+1", 1)]
    [InlineData("f(x)=x(x+2)", 0)]
    [InlineData("reciproc(4)", 0.25)]
    public void Real_evaluation_follows_the_syntax_rules(string function, double expected)
    {
        Assert.Equal(expected, real(function).calculate(), 9);
    }

    [Fact]
    public void Square_root_gives_the_second_solution()
    {
        compreter fx = real("f(x)=sqrt(x)+sqrt(x)");
        fx.set_var(9, 0);
        // sqrt(9)+sqrt(9) = 6, and root_result holds the opposite sign, -6.
        Assert.Equal(6, fx.calculate());
        Assert.True(fx.was_root);
        Assert.Equal(-6, fx.root_result);
    }

    [Fact]
    public void Degree_mode_converts_trigonometric_arguments_and_results()
    {
        Assert.Equal(0.5, new compreter(true, false, "sin(30)", "en-US").calculate(), 12);
        Assert.Equal(90, new compreter(true, false, "arcsin(1)", "en-US").calculate(), 12);
    }

    [Theory]
    [InlineData("de-DE", "1,5+1")]
    [InlineData("en-US", "1.5+1")]
    [InlineData("fr-FR", "1.5+1")]
    public void Culture_decides_the_decimal_separator(string region, string function)
    {
        // de-DE reads a comma as the decimal separator, while en-US and fr-FR read a point.
        Assert.Equal(2.5, real(function, region).calculate());
    }

    [Theory]
    [InlineData(false, "", 1)]
    [InlineData(false, "1+x", 2)]
    [InlineData(false, "È", 2)]
    [InlineData(true, "f(x)=xÉ", 2)]
    [InlineData(false, "2π", 2)]
    [InlineData(true, "2π", 2)]
    [InlineData(false, "(1+2", 3)]
    [InlineData(false, "f(sin)=sin", 4)]
    [InlineData(false, "f(x=1", 5)]
    [InlineData(true, "f(x=1", 5)]
    [InlineData(true, "1+", 6)]
    [InlineData(false, "1.2.3", 7)]
    [InlineData(false, "1+", 8)]
    [InlineData(false, "f(x,y)=x*y", 0)]
    public void Compile_errors_stop_the_evaluation(bool complex, string function, int error)
    {
        // Some codes depend on the complex flag: "1+" gives 8 in real mode and 6 in complex mode.
        // On any nonzero code, calculate returns zero.
        compreter fx = new compreter(false, complex, function, "en-US");
        Assert.Equal(error, fx.comp_error);
        if (error == 0) return;
        if (complex) Assert.Equal(Complex.Zero, fx.calculate_c());
        else Assert.Equal(0, fx.calculate());
    }

    [Fact]
    public void Complex_evaluation_with_literals_and_functions()
    {
        compreter fx = new compreter(false, true, "f(z)=z(1+i2)+reciproc(0+i2)+conjugate(3-i4)", "en-US");
        fx.set_var_c(new Complex(1, 2), 0);
        // (1+2i)^2 = -3+4i, reciproc(2i) = -0.5i and conjugate(3-4i) = 3+4i, which sum to 7.5i.
        Complex result = fx.calculate_c();
        Assert.Equal(0, result.Real, 12);
        Assert.Equal(7.5, result.Imaginary, 12);

        compreter root = new compreter(false, true, "f(z)=sqrt(z)+sqrt(z)", "en-US");
        root.set_var_c(-4, 0);
        // sqrt(-4) = 2i, so the sum is 4i and the second root is -4i.
        Assert.Equal(new Complex(0, 4), root.calculate_c());
        Assert.Equal(-4, root.root_result_c.Imaginary);
    }

    [Fact]
    public void Derivatives_of_the_first_variable()
    {
        compreter fx = real("f(x)=x^3");
        // For x^3 at 0.1, f' = 3*0.01 = 0.03 and f'' = 6*0.1 = 0.6, and an argument of 2 doubles
        // both.
        Assert.Equal(0.03, fx.Derivative(0.1), 3);
        Assert.Equal(0.06, fx.Derivative(0.1, 2), 3);
        Assert.Equal(0.6, fx.SecondDerivative(0.1), 1e-3);
        Assert.Equal(1.2, fx.SecondDerivative(0.1, 2), 1e-3);
    }

    static string[] poles(string function)
    {
        compreter fx = real(function);
        fx.pre_pol_analyse();
        return fx.pol_point.Cast<Fraction>().Select(p => p.Numerator + " | " + p.Nenner).ToArray();
    }

    [Fact]
    public void Pole_analysis_finds_fractions_and_tan_arguments()
    {
        // Both sides keep the f(x)= prefix, and the trailing *2 is not part of the denominator.
        // Only tan adds a tan_point here.
        Assert.Equal(new[] { "f(x)=3 | f(x)=(x-1)" }, poles("f(x)=3/(x-1)*2"));
        compreter fx = real("f(x)=tan(x)+cotan(x)+arctan(x)");
        fx.pre_pol_analyse();
        Assert.Equal(new object[] { "f(x)=(x)" }, fx.tan_point.ToArray());
    }

    /// <summary>
    /// Outer fractions come before those nested in their numerators, and numerators keep their
    /// sign.
    /// </summary>
    [Theory]
    [InlineData("f(x)=1/x+2", "f(x)=1 | f(x)=x")]
    [InlineData("f(x)=2*(3/x)/x", "f(x)=(3/x) | f(x)=x", "f(x)=3 | f(x)=x")]
    [InlineData("f(x)=x+1/x-2/(x+3)", "f(x)=+1 | f(x)=x", "f(x)=-2 | f(x)=(x+3)")]
    [InlineData("f(x)=(1/x)/(x-1)*(2/x)/(x+5)", "f(x)=(1/x) | f(x)=(x-1)", "f(x)=(2/x) | f(x)=(x+5)", "f(x)=1 | f(x)=x", "f(x)=2 | f(x)=x")]
    [InlineData("f(x)=((1/x)/(x-1))/(x-2)", "f(x)=((1/x)/(x-1)) | f(x)=(x-2)", "f(x)=(1/x) | f(x)=(x-1)", "f(x)=1 | f(x)=x")]
    public void Pole_analysis_cuts_numerators_and_denominators(string function, params string[] expected)
    {
        Assert.Equal(expected, poles(function));
    }

    [Fact]
    public void Variable_name_by_header_position()
    {
        Assert.Equal("y", real("f(x,y)=x*y").get_var_name(1));
    }
}
