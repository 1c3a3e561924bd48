/*
 * Compiles a formula such as f(x,y)=2x+sin(y) into a token string and evaluates it with real or
 * complex numbers. The constructor runs pre_interpreter or pre_interpreter_c once. That step
 * splits off the header, turns function names into single token chars before '(' and argument
 * names into chars from 200 up, and replaces each literal with '#', queuing its value in werte or
 * werte_c. Callers store argument values with set_var or set_var_c, then call calculate or
 * calculate_c, which walk the tokens using a stack of per-parenthesis states. pre_pol_analyse
 * separately scans the raw text for top-level fractions and tan arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;


namespace fx_parser
{
    /// <summary>
    /// Holds one formula: its source, its compiled token string, the literal and argument value
    /// lists, and the scratch state the evaluators share. The constructor does all compiling, so
    /// one instance serves one formula.
    /// </summary>
    public class compreter
    {
        NumberFormatInfo nfi;
        /// <summary>
        /// Raw source text, including an optional f(...)= header; pre_pol_analyse reads this text,
        /// not the compiled form.
        /// </summary>
        public string expression;
        /// <summary>
        /// Compiled token string walked by calculation and calculation_c; '#' marks a literal,
        /// chars from 200 up mark arguments, and chars from 164 to 182 mark functions.
        /// </summary>
        public string c_string;
        
        
        /// <summary>
        /// Compile error code; any non-zero value makes the evaluators return 0. Codes set here: 1
        /// empty body, 2 disallowed char, 3 unbalanced parentheses, 4 an argument named like a
        /// built-in name, 5 header without ')', 8 or 6 trailing operator (real or complex), 7
        /// unparsable literal. Later checks overwrite earlier ones, so only the last error found is
        /// kept.
        /// </summary>
        public short comp_error = 0;
        public short math_error = 0;
        /// <summary>
        /// True makes the trig and hyperbolic functions take their argument in degrees and the arc
        /// functions return degrees.
        /// </summary>
        bool deg_rad;
        /// <summary>
        /// Calculator state of the innermost open parenthesis during calculation; the states of
        /// outer levels wait on a local stack.
        /// </summary>
        FxCalculator fcx;
        /// <summary>
        /// Set by any sqrt evaluation and read at the start of calculation to choose the
        /// negated-root pass; calculate and calculate_c clear it after the second pass.
        /// </summary>
        bool root = false;
        public double root_result = 0; //Wurzel Ergebnis

        /// <summary>
        /// True after a pass in which at least one sqrt was negated.
        /// </summary>
        public bool was_root = false;
        short ascii;
        bool complex = false;

        /// <summary>
        /// count, num_var, op, cl, st, test and target2 are scratch state for the compile and
        /// lookup methods. num_var is the index where the formula body starts, and op and cl count
        /// '(' and ')'. calculation declares its own loop variable named count, so it does not
        /// touch this field.
        /// </summary>
        int count;
        int num_var;
        int op;
        int cl;
        string st;
        string test;
        string target2;
        /// <summary>
        /// Complex counterpart of fcx, used by calculation_c and its helpers.
        /// </summary>
        ComplexFxCalculator fcx_c;

        /// <summary>
        /// Copy of c_string kept for callers.
        /// </summary>
        public string compiled;
       
        /// <summary>
        /// Real literal values in the order their '#' marks appear; calculation reads them with a
        /// running index that restarts on every pass.
        /// </summary>
        ArrayList werte = new ArrayList();
        /// <summary>
        /// Argument descriptors from the header. pre_interpreter moves them into args2 sorted by
        /// name length and then points args at that list.
        /// </summary>
        ArrayList args = new ArrayList();
        ArrayList args2 = new ArrayList();
        /// <summary>
        /// Argument values. The char 200 + n in the token string reads slot n, and n is the
        /// position the argument had in the header.
        /// </summary>
        public ArrayList variablen = new ArrayList();

        /// <summary>
        /// Second solution from calculate_c when a sqrt occurred.
        /// </summary>
        public Complex root_result_c = new Complex(0.0, 0.0); //Wurzel Ergebnis

        /// <summary>
        /// Body text being compiled; each compile step rewrites it in place.
        /// </summary>
        string target = "";
        /// <summary>
        /// Scratch descriptors reused for each header argument and during the length sort.
        /// </summary>
        arguments element = new arguments();
        arguments max_element = new arguments();

        /// <summary>
        /// NumberToken entries from get_numbers, each with the literal's start index, its length
        /// and its real and imaginary text.
        /// </summary>
        ArrayList z_replace = new ArrayList();
        /// <summary>
        /// Complex literal values, in the same order as their '#' marks.
        /// </summary>
        ArrayList werte_c = new ArrayList();
        /// <summary>
        /// Complex argument values, indexed like variablen.
        /// </summary>
        public ArrayList variablen_c = new ArrayList();
        /// <summary>
        /// False only for the de-DE culture; decides which decimal separator the body is normalized
        /// to before literals are parsed.
        /// </summary>
        bool us_number = true;

        /// <summary>
        /// Raw fractions gathered by pre_pol_analyse_step before their operands are cut out;
        /// pre_pol_analyse clears it before each step.
        /// </summary>
        ArrayList pol_point1 = new ArrayList();
        /// <summary>
        /// Fractions found by pre_pol_analyse; both texts of each carry the header, so each reads
        /// like a formula.
        /// </summary>
        public ArrayList pol_point = new ArrayList();
        /// <summary>
        /// Arguments of each tan call, prefixed by the header, found by pre_pol_analyse.
        /// </summary>
        public ArrayList tan_point = new ArrayList();

        /// <summary>
        /// df selects degrees, and complex_p selects the complex compile path and with it the
        /// complex evaluator. Problems found by the compile checks are left in comp_error rather
        /// than thrown, so callers check it before calculating.
        /// </summary>
        public compreter(bool df, bool complex_p, string function, string region_setting)  //Konstruktor
        {
            math_error = 0;
            deg_rad = df;
            complex = complex_p;
            expression = function;
            if (region_setting == "de-DE") us_number = false;

            // region_setting must be a culture name that CultureInfo accepts. Only "de-DE"
            // switches to comma decimals; every other culture keeps us_number true and parses
            // with the invariant NumberFormat, whose decimal separator is '.'.
            nfi = new System.Globalization.CultureInfo(region_setting, false).NumberFormat;
            if (us_number == true) nfi = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
            if (complex_p == true)
            {                
                // The complex path fills variablen_c and werte_c, and the real path fills
                // variablen and werte. Callers must therefore use the evaluator and the set method
                // that match complex_p.
                c_string = pre_interpreter_c();
            }
            else
            {
                c_string = pre_interpreter();
            }

            compiled = c_string;
        }

        /// <summary>
        /// Works on the raw expression, independent of the compiled string. It first collects every
        /// top-level fraction. It then keeps searching each newly found numerator for fractions
        /// nested inside it, adding them to pol_point until a round finds none. Last, it records
        /// the argument of each lowercase tan( call in tan_point.
        /// </summary>
        public void pre_pol_analyse() 
        {

            // neu first marks whether a round found new fractions; the tan scan below later reuses
            // it as its found-closing-parenthesis flag.
            bool neu = false;
            //Polanalyse
            string fxa = expression;
            string var_name = "";
            string cut = "";
            pol_point1.Clear();
            // The first step works on the whole expression, so only fractions at top level after
            // the '=' are found here.
            pol_point = pre_pol_analyse_step(expression);

            if (pol_point.Count > 0) 
            {
                // temp_pol_point holds the fractions found in the last round, and temp_return
                // gathers those found in the current round.
                ArrayList temp_pol_point = new ArrayList();
                ArrayList temp_pol_point_s = new ArrayList();
                ArrayList temp_return = new ArrayList();
                foreach (Fraction pol in pol_point) 
                { 
                    temp_pol_point.Add(pol); 
                }

                do
                {
                    foreach (Fraction pol in temp_pol_point)
                    {
                        pol_point1.Clear();
                        // Splits off the header up to the first '=', such as f(x)= from
                        // f(x)=(1/x), so the numerator can be searched on its own and the header
                        // put back afterwards.
                        string prefix = pol.Numerator.Substring(0, pol.Numerator.IndexOf('=') + 1);
                        cut = pol.Numerator.Substring(prefix.Length);
                        //Kürzung der Klammern auf dem Zähler
                        // Outer parentheses are peeled so that a numerator like "(a/b)" is seen
                        // as top-level "a/b", but only while the first '(' pairs with the last ')'.
                        while (cut.Length > 2 && cut[0] == '(' && cut[cut.Length - 1] == ')')
                        {
                            // Example: for (a)/(b) the depth reaches 0 at index 2, before the last
                            // char, so the loop breaks and nothing is peeled. For (a/b) the depth
                            // never returns to 0 before the final ')', so one layer is removed.
                            int k, l = 0;
                            for (k = 0; k < cut.Length - 1; k++)
                            {
                                if (cut[k] == '(') { l++; }
                                if (cut[k] == ')') { l--; }
                                if (l == 0) { break; }
                            }
                            if (k < cut.Length - 1) { break; }
                            cut = cut.Substring(1, cut.Length - 2);
                        }
                        // The peeled numerator goes through the same step again with its header.
                        // Example: f(x)=(1/x)/(x-2) first gives the numerator f(x)=(1/x); peeled
                        // to f(x)=1/x, it yields a fraction with numerator f(x)=1 and denominator
                        // f(x)=x. Only numerators are searched again this way.
                        temp_pol_point_s = pre_pol_analyse_step(prefix + cut);
                        if (temp_pol_point_s.Count > 0)
                        {
                            foreach (Fraction pol_r in temp_pol_point_s)
                            {
                                temp_return.Add(pol_r);
                            }
                        }
                    }
                    // A round that found fractions appends them to pol_point and makes them the
                    // input of the next round; a round that finds none ends the loop.
                    if (temp_return.Count > 0)
                    { 
                        neu = true;
                        foreach (Fraction pol in temp_return) { pol_point.Add(pol); }
                        temp_pol_point.Clear();
                        foreach (Fraction pol_t in temp_return) { temp_pol_point.Add(pol_t); }                        
                        temp_return.Clear();
                    }
                    else neu = false;
                } while (neu == true);
            }


            //tan-Punkte finden, Definitionslücke von tangens berechnen
            if (fxa.Length > 5)
            {
                // Keeps the header up to the last '=' as the prefix for the stored tan arguments.
                for (int i = 0; i < fxa.Length; i++)
                {
                    if (fxa[i] == '=') { var_name = fxa.Substring(0, i) + "="; }
                }
                int j = 0;
                int k = 0;

                // j is the index of the 't' of a match. IndexOf returns -1 when no further match
                // exists, which ends the loop.
                j = fxa.IndexOf("tan(",0);
                while (j > 0)
                {
                    // "tan(" preceded by 'c' (in "arctan(") or 'o' (in "cotan(") is skipped.
                    if (fxa[j - 1] != 'c' && fxa[j - 1] != 'o')
                    {
                        neu = false;
                        // k starts at the '(' of the call, so the first char raises l to 1, and
                        // the scan stops at the ')' that brings l back to 0, with both parentheses
                        // included in cut. Example: f(x)=tan(2*x)+1 stores f(x)=(2*x).
                        k = j + 3;
                        int l = 0;
                        cut = "";
                        // neu turns true at the closing char, which is still appended to cut
                        // before the loop ends.
                        while (k < fxa.Length && neu == false)
                        {
                            //schreibe innerhalb der Klammern
                            if (fxa[k] == '(') { l++; }
                            if (fxa[k] == ')') { l--; }
                            if (l == 0) { neu = true; }
                            cut = cut + fxa[k];
                            k++;
                        }
                        // A call whose parenthesis is never closed does not reach depth 0 and is
                        // not recorded.
                        if (neu) 
                            tan_point.Add(var_name + cut);

                        // Searching resumes after the closing ')', so a tan call nested in the
                        // argument of another tan is not stored separately.
                        j = fxa.IndexOf("tan(", k);
                    }
                    else
                    {
                        // k is moved past the match before searching again, so the same arctan( or
                        // cotan( is not found twice.
                        k = j + 3;//überspringe tan, such nochmal in der Funktion
                        j = fxa.IndexOf("tan(", k);
                    }
                }
            }
        }

        /// <summary>
        /// Finds fractions whose '/' lies at parenthesis depth 0 after an '='. For each one, it
        /// cuts the single operand right of the '/' as the denominator and the single operand left
        /// of it as the numerator, both prefixed with the header. Example: f(x)=2+3/(x-1) gives
        /// denominator f(x)=(x-1) and numerator f(x)=+3. Text of 5 chars or fewer gives an empty
        /// list. Raw fractions go into the pol_point1 field, which the caller clears.
        /// </summary>
        ArrayList pre_pol_analyse_step(string fxa) 
        {
            ArrayList return_list = new ArrayList();
            string var_name = "";
            if (fxa.Length > 5)
            {
                // depth tracks parentheses from the start of the text, header included; a balanced
                // header such as f(x) leaves it at 0 when the '=' is reached.
                int depth = 0;
                int eq_index = 0;
                bool found;
                bool eq_found = false;
                string numerator = "";


                for (int i = 0; i < fxa.Length; i++)
                {
                    // numerator collects every char after the '=' and is reset at each top-level
                    // '/', so it holds the text between two top-level slashes, or between the '='
                    // and the first slash.
                    if (fxa[i] == '=') { var_name = fxa.Substring(0, i) + "="; eq_found = true; eq_index = i; }
                    if (eq_found == true && i > eq_index) { numerator = numerator + fxa[i]; }
                    if (fxa[i] == '/' && var_name != "" && depth == 0)
                    {

                        // numerator already holds the '/' itself, so it is removed before the text
                        // is stored.
                        numerator = numerator.Remove(numerator.Length - 1);
                        Fraction pol = new Fraction();
                        // A '/' as the last char has no denominator, and no fraction is stored for
                        // it.
                        if (i < fxa.Length - 1)
                        {
                            pol.Nenner = fxa.Substring(i + 1);
                            pol.Numerator = numerator;
                            pol_point1.Add(pol);
                        }

                        depth = 0;
                        numerator = "";
                    }
                    if (fxa[i] == '(') { depth++; }
                    // A ')' without a partner never pushes depth below 0.
                    if (fxa[i] == ')') { if (depth > 0) { depth--; } }

                }

                string teiler;
                string zaehler;

                foreach (Fraction pol in pol_point1)
                {
                    depth = 0;
                    teiler = "";
                    zaehler = "";
                    found = false;
                    // Example: for the denominator text sin(x)+1 the depth returns to 0 at the
                    // ')', so teiler is sin(x); for x-1 the scan stops at the '-', so teiler is x.
                    for (int i = 0; i < pol.Nenner.Length; i++)
                    {
                        if (pol.Nenner[i] == '(') { depth++; }
                        if (pol.Nenner[i] == ')') { depth--; }

                        // The denominator runs up to the first top-level + - * /, or through a
                        // closing ')'. When none exists, it runs to the end.
                        if ((pol.Nenner[i] == '+' | pol.Nenner[i] == '-' | pol.Nenner[i] == '*'
                            | pol.Nenner[i] == '/' | pol.Nenner[i] == ')') && depth == 0 && found == false)
                        {
                            // The + - * or / that ends the operand is left out, while a closing
                            // ')' is kept.
                            teiler = pol.Nenner.Substring(0, pol.Nenner[i] == ')' ? i + 1 : i);
                            found = true;
                        }
                        if (i == pol.Nenner.Length - 1 && depth == 0 && found == false)
                        {
                            teiler = pol.Nenner.Substring(0, i + 1);
                        }
                    }

                    int x = 0;
                    found = false;
                    // The numerator is found by scanning backwards to the nearest top-level
                    // operator or '='. The substring starts after '*', '/' or '=', but at an
                    // additive sign, so that sign is kept.
                    for (int i = pol.Numerator.Length - 1; i >= 0; i--)
                    {
                        if (pol.Numerator[i] == ')') { depth++; }
                        if (pol.Numerator[i] == '(') { depth--; }
                        if (depth < 0) { depth = 0; } //Klammern stimmen nicht überein

                        if ((pol.Numerator[i] == '+' | pol.Numerator[i] == '-' | pol.Numerator[i] == '*'
                            | pol.Numerator[i] == '/' | pol.Numerator[i] == '=') && depth == 0 && found == false)
                        {
                            x = i;
                            // Example: for 2+3 the backward scan meets '+' at index 1 and keeps
                            // it, giving +3; for 2*3 it meets '*', which x++ skips, giving 3.
                            if (pol.Numerator[i] == '=' | pol.Numerator[i] == '/' | pol.Numerator[i] == '*') x++;
                            zaehler = pol.Numerator.Substring(x);
                            found = true;
                        }
                        // With no operator found the whole numerator text is used, so a wrapped
                        // operand such as (1/x) stays whole for pre_pol_analyse to peel and search
                        // again.
                        if (i == 0 && depth == 0 && found == false)
                        {
                            zaehler = pol.Numerator.Substring(i);
                        }
                    }

                    Fraction pol_r = new Fraction();
                    // Both parts are prefixed with the header so each reads like a formula of its
                    // own, which lets pre_pol_analyse feed a numerator back into this method.
                    pol_r.Nenner = var_name + teiler;
                    pol_r.Numerator = var_name + zaehler;
                    return_list.Add(pol_r);
                }
            }
            return return_list;
        }

 

        /// <summary>
        /// Returns the name of the argument declared at header position index. If no argument
        /// matches, the st field keeps whatever it held before, and that value is returned.
        /// </summary>
        public string get_var_name(int index)
        {
            foreach (arguments arg in args)
            {
                if (arg.position == index) { st = arg.name; }
            }
            return st;
        }

        /// <summary>
        /// Stores the value for the argument at header position index and returns 0. An index past
        /// the last slot returns 1 and leaves the list unchanged. The value takes effect on the
        /// next calculate call.
        /// </summary>
        public int set_var(double value, int index) 
        {
            if (variablen.Count - 1 >= index)
            {
                variablen[index] = value;
                return 0;
            }
            else { return 1; }
        }


        /// <summary>
        /// Turns the body after the '=' into the token string. It parses the header into args,
        /// sorts the names longest first and removes whitespace. It replaces function and argument
        /// names with token chars, normalizes the decimal separator, swaps literals for '#', runs
        /// the checks that set comp_error and inserts implicit '*'. An empty expression returns ""
        /// with comp_error 1.
        /// </summary>
        public string pre_interpreter()
        {
            target = "";
            num_var = 0;
            if (expression.Length > 0)
            {
                // A header is recognized only when the text starts with f( ; otherwise num_var
                // stays 0 and the whole text is the body.
                if (expression.Length > 3 && expression[0] == 'f' & expression[1] == '(')
                {
                    test = "";
                    count = 2;
                    // Collects the chars between f( and the first ')', splitting on commas. Each
                    // name's position is the number of names stored before it, so names are
                    // numbered 0, 1, 2 in header order.
                    while (expression[count] != ')' & count < expression.Length - 1)
                    {
                        if (expression[count] != ',') { test = test + expression[count]; }
                        else
                        {
                            element.name = test;
                            element.length = element.name.Length;
                            // An empty name, as from f() or a doubled comma, still takes a
                            // position.
                            element.position = args.Count;
                            args.Add(element);
                            test = "";
                        }

                        count++;
                    }
                    // The loop also stops at the last char, so a header without ')' ends here and
                    // sets comp_error 5; the last name is stored either way.
                    if (expression[count] != ')') { comp_error = 5; }
                    element.name = test;
                    element.length = element.name.Length;
                    element.position = args.Count;
                    args.Add(element);
                    num_var = count + 2;
                    // The body starts after the first '='. With no '=', IndexOf gives -1 and the
                    // body is the whole text, header included.
                    num_var = (expression.IndexOf("=")) + 1;
                }

                // Selection sort by name length, longest first. When names are replaced later, a
                // name inside another, such as x inside xy, then cannot break the longer one.
                // Among equal lengths the >= makes the last tied entry move first.
                int max = 0;
                count = 0;
                while (args.Count > 0)
                {
                    max_element = (arguments)args[0];
                    max = args.IndexOf(max_element);
                    foreach (arguments element in args)
                    {
                        if (element.length >= max_element.length)
                        {
                            max_element = element;
                            max = args.IndexOf(max_element);
                        }
                    }
                    args2.Add(max_element);
                    args.RemoveAt(max);
                }
                // args and args2 now refer to the same list.
                args = args2;

                for (int i = num_var; i < expression.Length; i++)
                {
                    target = target + expression[i];
                }
                // Spaces are removed before function names are matched, so sin (x) is recognized
                // as well.
                target = target.Replace(" ", "");
                target = target.Replace("\r\n", "");
                target = target.Replace("\n", "");
                // test holds '(', so each function token keeps the parenthesis its name had.
                test = "(";

                // Longer names are replaced before the names they contain: ARCSIN( and SINH( come
                // before SIN(, and ARCTAN(, COTAN( and TANH( before TAN(. Once a longer name is
                // replaced, its text no longer holds the shorter one.
                target = target.Replace("ARCSIN(", "¤" + test);
                target = target.Replace("ARCTAN(", "¥" + test);
                target = target.Replace("ARCCOS(", "¦" + test);
                target = target.Replace("SINH(", "§" + test);
                target = target.Replace("TANH(", "¨" + test);
                target = target.Replace("COSH(", "©" + test);
                target = target.Replace("COTAN(", "ª" + test);
                target = target.Replace("TAN(", "«" + test);
                target = target.Replace("SIN(", "¬" + test);
                target = target.Replace("COS(", "\u00AD" + test);
                target = target.Replace("EXP(", "®" + test);
                target = target.Replace("LN(", "¯" + test);
                target = target.Replace("SQRT(", "°" + test);
                target = target.Replace("ABS(", "±" + test);
                target = target.Replace("LOG(", "²" + test);
                target = target.Replace("FAC(", "³" + test);
                // PI gets an empty pair of parentheses, so the evaluator treats it as a call whose
                // ')' yields the constant.
                target = target.Replace("PI", "´" + "()");
                target = target.Replace("RECIPROC(", "µ" + test);
                target = target.Replace("CONJUGATE(", "¶" + test);


                // The same table repeated for lowercase names. Mixed case such as Sin( is not
                // matched, and its letters later set comp_error 2.
                target = target.Replace("arcsin(", "¤" + test);
                target = target.Replace("arctan(", "¥" + test);
                target = target.Replace("arccos(", "¦" + test);
                target = target.Replace("sinh(", "§" + test);
                target = target.Replace("tanh(", "¨" + test);
                target = target.Replace("cosh(", "©" + test);
                target = target.Replace("cotan(", "ª" + test);
                target = target.Replace("tan(", "«" + test);
                target = target.Replace("sin(", "¬" + test);
                target = target.Replace("cos(", "\u00AD" + test);
                target = target.Replace("exp(", "®" + test);
                target = target.Replace("ln(", "¯" + test);
                target = target.Replace("sqrt(", "°" + test);
                target = target.Replace("abs(", "±" + test);
                target = target.Replace("log(", "²" + test);
                target = target.Replace("fac(", "³" + test);
                target = target.Replace("pi", "´" + "()");
                target = target.Replace("reciproc(", "µ" + test);
                target = target.Replace("conjugate(", "¶" + test);

                // Function names are already tokens here, so an argument named n cannot hit the n
                // of sin(. Names are replaced in longest-first order, each by the char 200 + its
                // header position, and one 0.0 slot is added to variablen for each named argument.
                // Example: for f(x,y), x becomes char 200 and y char 201.
                foreach (arguments element in args)
                {
                    if (element.name.Length > 0)
                    {
                        count = element.position;
                        target = target.Replace(element.name, ((char)(200 + count)).ToString());
                        variablen.Add(0.0);
                    }
                }

                //prüfen ob US Format oder nicht
                if (us_number == true) { target = target.Replace(",", "."); }
                else { target = target.Replace(".", ",");  }

                // With one separator left, replace_numbers can parse every literal with nfi. It
                // turns each literal into '#' and queues the literal's value in werte.
                replace_numbers(ref target);

                // A trailing + - * / or ^ sets comp_error 8; a body of a single char is not
                // checked.
                op = target.Length;
                if (op > 1)
                {
                    char letzt = target[op - 1];
                    if (letzt == '+') comp_error = 8;
                    if (letzt == '-') comp_error = 8;
                    if (letzt == '*') comp_error = 8;
                    if (letzt == '/') comp_error = 8;
                    if (letzt == '^') comp_error = 8;
                }

                op = cl = 0;
                count = args.Count;
                // count now holds the number of arguments and bounds the variable chars allowed
                // below.
                for (int i = 0; i < target.Length; i++)
                {
                    // After numbers have become '#', only these chars are allowed: line breaks
                    // (10–13), '(' through '@' (operators, digits, separators), '^', the token
                    // range from 161 up, and variable chars below 200 + args.Count. Anything else,
                    // including leftover letters, sets comp_error 2.
                    ascii = (short)target[i];
                    if (ascii != 35)
                    {
                        if (ascii >= (200 + count)) { comp_error = 2; }
                        if (ascii > 64 & ascii < 94) { comp_error = 2; }
                        if (ascii > 94 & ascii < 161) { comp_error = 2; }
                        if (ascii < 10) { comp_error = 2; }
                        if (ascii > 13 & ascii < 40) { comp_error = 2; }
                    }
                    if (target[i] == '(') op++;
                    if (target[i] == ')') cl++;
                    // This check looks only at the argument names: any argument named like a
                    // supported function or pi, in either all-lower or all-upper case, sets
                    // comp_error 4.
                    foreach (arguments element in args)
                    {
                        test = element.name;
                        switch (test)
                        {
                            case "RECIPROC": comp_error = 4; break;
                            case "CONJUGATE": comp_error = 4; break;
                            case "ARCSIN": comp_error = 4; break;
                            case "ARCTAN": comp_error = 4; break;
                            case "ARCCOS": comp_error = 4; break;
                            case "SINH": comp_error = 4; break;
                            case "COSH": comp_error = 4; break;
                            case "TANH": comp_error = 4; break;
                            case "SIN": comp_error = 4; break;
                            case "COS": comp_error = 4; break;
                            case "TAN": comp_error = 4; break;
                            case "COTAN": comp_error = 4; break;
                            case "EXP": comp_error = 4; break;
                            case "LN": comp_error = 4; break;
                            case "SQRT": comp_error = 4; break;
                            case "LOG": comp_error = 4; break;
                            case "FAC": comp_error = 4; break;
                            case "PI": comp_error = 4; break;

                            case "reciproc": comp_error = 4; break;
                            case "conjugate": comp_error = 4; break;
                            case "arcsin": comp_error = 4; break;
                            case "arctan": comp_error = 4; break;
                            case "arccos": comp_error = 4; break;
                            case "sinh": comp_error = 4; break;
                            case "cosh": comp_error = 4; break;
                            case "tanh": comp_error = 4; break;
                            case "sin": comp_error = 4; break;
                            case "cos": comp_error = 4; break;
                            case "tan": comp_error = 4; break;
                            case "cotan": comp_error = 4; break;
                            case "exp": comp_error = 4; break;
                            case "ln": comp_error = 4; break;
                            case "sqrt": comp_error = 4; break;
                            case "log": comp_error = 4; break;
                            case "fac": comp_error = 4; break;
                            case "pi": comp_error = 4; break;

                            default: break;
                        }
                    }
                }

                // Both checks run after the loop and override codes set in it; when both apply, an
                // empty body ends with 1.
                if (op != cl) { comp_error = 3; }
                if (target == "") { comp_error = 1; }

                target2 = target;
                target = "";
                // This pass inserts the implicit '*'. Bytes above 163 cover both function tokens
                // and variable chars, so "2x" becomes "#*x-token", "x sin(" becomes a variable
                // times a function, and "x(", ")(" or ")2" become products.
                for (int i = 0; i < target2.Length; i++)
                {
                    // Each char is copied, then a '*' is added when the pair it forms with the
                    // next char needs one.
                    target = target + target2[i];
                    if (i < target2.Length - 1)
                    {
                        if (target2[i] == 35 & target2[i + 1] > 163)
                            target = target + '*'; //Bsp: 2x -> 2*x
                        if (target2[i] == 35 & target2[i + 1] == '(')
                            target = target + '*'; //Bsp: 2( -> 2*(
                        if (target2[i] == ')' & target2[i + 1] == '(')
                            target = target + '*'; //Bsp: )( -> )*(
                        // Function tokens lie between 164 and 182, below 200, so they never get a
                        // '*' before their own '('.
                        if (target2[i] > 199 & target2[i + 1] == '(')
                            target = target + '*'; //Bsp: x( -> x*(

                        if (target2[i] > 163 & target2[i + 1] > 163)
                            target = target + '*';
                        if (target2[i] == ')' & target2[i + 1] == 35)
                            target = target + '*'; //Bsp: FUNCTION(a/b)7X  
                        if (target2[i] == ')' & target2[i + 1] > 163)
                            target = target + '*'; //Bsp: FUNCTION(a/b)7X
                    }
                }
                return target;
            }
            comp_error = 1;
            // An empty expression gives comp_error 1, which also makes the evaluators return 0.
            return "";
        }
        
        /// <summary>
        /// Handles + and - at one parenthesis level. It first resolves a pending * or / into
        /// operand, then applies a pending + or - to get current_value. For op_char + or -, it
        /// opens a new pending sum with current_value on the left. Example 2+3*4: at '+' strich
        /// becomes 2, and at the end the product 3*4 gives operand 12 and current_value 2+12 = 14.
        /// </summary>
        void strichrechnung(char op_char) 
        {
            // With nothing pending, the latest operand is the result so far.
            if (fcx.strich_gesetzt == false & fcx.punkt_gesetzt == false)
            {
                fcx.current_value = fcx.operand;
            }

            if (fcx.punkt_gesetzt == true)
            { 
                if (fcx.punkt_operation== '*') { fcx.operand = fcx.punkt * fcx.operand; }
                if (fcx.punkt_operation == '/') { fcx.operand = fcx.punkt / fcx.operand; }
                fcx.current_value = fcx.operand;
                fcx.punkt_gesetzt = false;
            }
            
            if (fcx.strich_gesetzt == true)
            {
                // operand already holds any product resolved above, so the pending sum adds the
                // whole product rather than its last factor.
                if (fcx.strich_operation == '+') { fcx.current_value = fcx.strich + fcx.operand; }
                if (fcx.strich_operation == '-') { fcx.current_value = fcx.strich - fcx.operand; }
                fcx.strich_gesetzt = false;
            }
            // Only + and - open a new pending sum; the 'x' passed at ')' only flushes.
            if (op_char == '+' | op_char == '-')
            {
                fcx.strich_gesetzt = true;
                fcx.strich = fcx.current_value;
                fcx.strich_operation = op_char;
            }
        }

        /// <summary>
        /// Chains * and / from left to right by folding a pending product with the new operand
        /// before storing the next operator. The last factor of a chain is folded in by
        /// strichrechnung. Example 8/2*3: at '*' punkt becomes 4 with '*' pending, and
        /// strichrechnung later turns that into 12.
        /// </summary>
        void punktrechnung(char op_char)
        {
            if (fcx.punkt_gesetzt == true)
            {
                if (fcx.punkt_operation == '*') { fcx.punkt = fcx.punkt * fcx.operand; }
                if (fcx.punkt_operation == '/') { fcx.punkt = fcx.punkt / fcx.operand; }
                fcx.punkt_operation = op_char;
            }
            else
            {
                fcx.punkt_gesetzt = true;
                fcx.punkt = fcx.operand;
                fcx.punkt_operation = op_char;
            }
        }

        /// <summary>
        /// When a power is pending, raises basis to exponent and stores the result as operand.
        /// Every operator and ')' calls this first, so ^ binds tighter than * and +.
        /// </summary>
        void do_potenz()
        {
            if (fcx.px == true)
            {
                fcx.operand = Math.Pow(fcx.basis, fcx.exponent);
                fcx.px = false;
            }
        }



        /// <summary>
        /// Evaluates c_string with the current variablen values and returns 0 when comp_error is
        /// set. Each '(' pushes the current state and starts a fresh one. Each ')' flushes the
        /// inner level, pops the outer one and, if the outer one flagged a function, applies it.
        /// Literals come from werte in order through count2.
        /// </summary>
        double calculation()
        {
            int code;
            double temp;
            int var_pos;
            double ks;
            bool this_is_the_end = false;
            // root is read before this pass changes it: false gives the usual roots, and true
            // makes every sqrt in this pass return the negative root.
            bool second_pass = root; //Wurzel Zusatzlösung

            int count2 = 0;

            // One saved state per open parenthesis; the Stack grows past its initial capacity of
            // 20 as needed.
            Stack stack = new Stack(20);

            // Each pass starts from a new top-level state, and werte is read again from its start.
            fcx = new FxCalculator();
            was_root = false;

            if (comp_error == 0)
            {
                for (int count = 0; count < c_string.Length; count++)
                {
                    this_is_the_end = false;
                    // code is the char's numeric value; below it selects argument chars (from 200)
                    // and function tokens (164 to 182).
                    code = Convert.ToByte(c_string[count]);
                    // An operator as the last char is ignored rather than applied with no right
                    // operand.
                    if (count == c_string.Length - 1)
                    {
                        switch (c_string[count])
                        {
                            case '+': this_is_the_end = true; break;
                            case '-': this_is_the_end = true; break;
                            case '*': this_is_the_end = true; break;
                            case '/': this_is_the_end = true; break;
                            default: break;
                        }
                    }    
                    
                    if (this_is_the_end == false) //es muss noch was gerechnet werden
                    {
                        switch (c_string[count])
                        {
                            case '#':
                                // When a power is pending, the literal is the exponent and operand
                                // keeps the base; otherwise the literal becomes the operand. init
                                // makes the first value of a level its starting result.
                                if (fcx.px) { fcx.exponent = (double)werte[count2]; }
                                else { fcx.operand = (double)werte[count2]; }
                                if (fcx.init) { fcx.current_value = fcx.operand; fcx.init = false; }
                                count2++;
                                break;
                            // A second ^ first evaluates the pending power, so powers group left
                            // to right: 2^3^2 gives (2^3)^2 = 64.
                            case '^':
                                if (fcx.px) { do_potenz(); }
                                fcx.px = true;
                                fcx.basis = fcx.operand;
                                break;
                            case '+': 
                                do_potenz();
                                strichrechnung(c_string[count]);
                                break;
                            case '-':
                                do_potenz();
                                strichrechnung(c_string[count]);
                                break;
                            case '*':
                                do_potenz();
                                punktrechnung(c_string[count]);
                                break;
                            case '/': 
                                do_potenz(); 
                                punktrechnung(c_string[count]);
                                break;
                            case '(':
                                stack.Push(fcx); //aktuelle Auswertungsfunktion in den Stack legen. 
                                fcx = new FxCalculator();
                                break;
                            case ')':
                                // A power still pending inside the level is finished before the
                                // flush below.
                                do_potenz();
                                strichrechnung('x'); //damit gespeichere Strich/Punktwerte zum letztem ausgewerteten Wert hinzugefügt werden. (fcx.current = letzter ausgewerteter Wert)
                                temp = fcx.current_value;

                                fcx = (FxCalculator)stack.Pop(); //alte Auswertungsfunktion wiederherstellen.

                                // The function token came just before this '(' and set fx on the
                                // outer state, which was then pushed, so the flag is back here at
                                // the matching ')'.
                                if (fcx.fx == true)//Funktionen werden hiermit berechnet, der Rest davon aber im nächsten Schritt
                                {
                                    switch (fcx.Funktion)
                                    {
                                        // In degree mode the arc functions scale their result by
                                        // 180/PI, while sinh, tanh, cosh, cotan, tan, sin and cos
                                        // scale their argument by PI/180 first.
                                        case 164: if (deg_rad) { temp = (Math.Asin(temp) * (180 / Math.PI)); } else { temp = Math.Asin(temp); } break; //arcsin
                                        case 165: if (deg_rad) { temp = (Math.Atan(temp) * (180 / Math.PI)); } else { temp = Math.Atan(temp); } break; //arctan
                                        case 166: if (deg_rad) { temp = (Math.Acos(temp) * (180 / Math.PI)); } else { temp = Math.Acos(temp); } break; //arccos
                                        case 167: if (deg_rad) { temp = Math.Sinh(temp * Math.PI / 180); } else { temp = Math.Sinh(temp); } break; //sinh
                                        case 168: if (deg_rad) { temp = Math.Tanh(temp * Math.PI / 180); } else { temp = Math.Tanh(temp); } break; //tanh
                                        case 169: if (deg_rad) { temp = Math.Cosh(temp * Math.PI / 180); } else { temp = Math.Cosh(temp); } break; //cosh
                                        case 170: if (deg_rad) { temp = 1 / Math.Tan(temp * Math.PI / 180); } else { temp = 1 / Math.Tan(temp); } break; //cotan
                                        case 171: if (deg_rad) { temp = Math.Tan(temp * Math.PI / 180); } else { temp = Math.Tan(temp); } break; //tan   
                                        case 172: if (deg_rad) { temp = Math.Sin(temp * Math.PI / 180); } else { temp = Math.Sin(temp); } break; //sin
                                        case 173: if (deg_rad) { temp = Math.Cos(temp * Math.PI / 180); } else { temp = Math.Cos(temp); } break; //cos
                                        // exp, ln, log, abs, fac, pi and reciproc ignore deg_rad.
                                        case 174: temp = Math.Exp(temp); break; //e
                                        case 175: temp = Math.Log(temp, Math.E); break; //ln
                                        case 176: temp = Math.Sqrt(temp); //sqrt
                                                  // In a pass that starts with root set, every sqrt
                                                  // yields the negative root and sets was_root. Since
                                                  // root ends true after every sqrt, calculate() always
                                                  // runs a second pass when the expression contains a
                                                  // sqrt.
                                                  if (second_pass) { temp = temp * -1; was_root = true; } //Wurzel - Zusatzlösung aktivieren
                                                  root = true;
                                                  break;
                                        case 177: temp = Math.Abs(temp); break; //abs
                                        case 178: temp = Math.Log10(temp); break; //lg
                                        // fac multiplies 1 up to the truncated value: fac(5) =
                                        // 120, fac(4.7) = 24, and any value below 1 gives 1.
                                        case 179: ks = 1; for (int i = 1; i <= (int)temp; i++) { ks = i * ks; } temp = ks; break; //fac
                                        // The value of the empty parentheses that follow the pi
                                        // token is discarded here.
                                        case 180: temp = Math.PI; break; //pi
                                        case 181: temp = 1 / temp; break; //reciproc
                                        default: break;
                                    }
                                    // The flag is cleared so the next parenthesis at this level is
                                    // not treated as a call.
                                    fcx.fx = false;
                                }

                                //Ergebnis der Klammer als Operand vorhalten
                                fcx.operand = temp;
                                //Wenn Klammer-Ergebnis als Exponent ist wird der Wert übernommen
                                if (fcx.px) 
                                { 
                                    fcx.exponent = fcx.operand;
                                    do_potenz(); 
                                }

                                // The parenthesis value becomes the level's result when it comes
                                // first or when no operator is pending; otherwise it waits in
                                // operand for the next operator or the final flush.
                                if (fcx.init | (fcx.strich_gesetzt == false & fcx.punkt_gesetzt == false))
                                {
                                    fcx.current_value = temp; fcx.init = false;
                                }
                                break;
                            case '$': break;
                            case '%': break;
                            case '&': break;
                            case '\'': break;
                            case ',': break;
                            case '.': break;
                            default: break;
                        }

                        // Argument chars carry their slot as code - 200; char 201, for example,
                        // reads variablen[1].
                        if (code > 199) //Variablen
                        {
                            var_pos = code - 200;

                            // As with literals, a pending power takes the argument as its
                            // exponent.
                            if(fcx.px) fcx.exponent = (double)variablen[var_pos];
                            else fcx.operand = (double)variablen[var_pos];
                            if (fcx.init) { fcx.current_value = fcx.operand; fcx.init = false; }
                        }
                    }

                    // This runs after the switch, so fx is set on the state that the following '('
                    // will push.
                    if (code > 163 & code < 183) //Funktion True wenn das aktuelle Zeichen eine der Funktionen ist
                    {
                        fcx.fx = true;
                        fcx.Funktion = code;
                    }
                }
                // The final flush resolves any pending power, product and sum; the '-' it opens is
                // never used.
                do_potenz();
                strichrechnung('-'); //damit der letzte Wert hinzugefügt wird.
                return fcx.current_value;
            }
            return 0;
        }

        /// <summary>
        /// When a sqrt was met, root_result holds the result of a second pass in which every sqrt
        /// is negated, giving the second solution. root is cleared afterwards so the next call starts
        /// with the positive root.
        /// </summary>
        public double calculate()
        {
            // Example: for sqrt(4)+1 the first pass returns 3 and sets root, so the second pass
            // negates the root and root_result becomes -1. Without a sqrt, root_result keeps its
            // earlier value. The first-pass value is returned in both cases.
            double back = calculation();
            if (root == true)
            {
                root_result = calculation(); //Wurzel Zusatzlösung
                root = false;
            }
            return back;
        }

        //////////////////////////////////////////////////////
        //numerische Funktion
        public double Derivative(double x)
        {
            // Central difference: the average of the forward and backward slopes equals (f(x+h) -
            // f(x-h)) / 2h. Example: x^2 at x = 3 gives 12h / 2h = 6. Only slot 0, the first
            // header argument, is varied, and it is left at x - deltaX afterwards.
            double deltaX = 0.0000000001;
            double fx1, fx2, fx3, m1, m2, df;
            
            set_var(x, 0);
            // Each calculate call may also rerun the sqrt pass and overwrite root_result.
            fx3 = calculate();

            set_var(x + deltaX, 0);
            fx1 = calculate();

            set_var(x - deltaX, 0);
            fx2 = calculate();

            m1 = (fx1 - fx3) / deltaX;
            m2 = (fx3 - fx2) / deltaX;
            df = (m1 + m2) / 2;
            return df;
        }

        /// <summary>
        /// The same scheme with every function value scaled by factor, so the result is factor
        /// times the slope.
        /// </summary>
        public double Derivative(double x, double factor)
        {
            double deltaX = 0.0000000001;
            double fx1, fx2, fx3, m1, m2, df;

            set_var(x, 0);
            fx3 = factor*calculate();

            set_var(x + deltaX, 0);
            fx1 = factor*calculate();

            set_var(x - deltaX, 0);
            fx2 = factor*calculate();

            m1 = (fx1 - fx3) / deltaX;
            m2 = (fx3 - fx2) / deltaX;
            df = (m1 + m2) / 2;
            return df;
        }

        /// <summary>
        /// Applies the central difference to Derivative itself with the larger step 1e-5. Example:
        /// x^3 at x = 1 has first derivatives at 1 ± h that differ by 12h, giving 12h / 2h = 6.
        /// Each call runs calculate nine times and leaves slot 0 at x - 1e-5 - 1e-10.
        /// </summary>
        public double SecondDerivative(double x)
        {
            double deltaX = 0.00001;
            double ddfx1, ddfx2, ddfx3, m1, m2, ddf;

            ddfx3 = Derivative(x);
            ddfx1 = Derivative(x + deltaX);
            ddfx2 = Derivative(x - deltaX);

            m1 = (ddfx1 - ddfx3) / deltaX;
            m2 = (ddfx3 - ddfx2) / deltaX;
            ddf = (m1 + m2) / 2;
            return ddf;
        }

        /// <summary>
        /// Like SecondDerivative, with each function value scaled by factor through the
        /// two-argument Derivative, so the result is factor times the second derivative.
        /// </summary>
        public double SecondDerivative(double x, double factor)
        {
            double deltaX = 0.00001;
            double ddfx1, ddfx2, ddfx3, m1, m2, ddf;

            ddfx3 = Derivative(x, factor);
            ddfx1 = Derivative(x + deltaX, factor);
            ddfx2 = Derivative(x - deltaX, factor);

            m1 = (ddfx1 - ddfx3) / deltaX;
            m2 = (ddfx3 - ddfx2) / deltaX;
            ddf = (m1 + m2) / 2;
            return ddf;
        }
        ////////////////////////////////////////////////////

        public int set_var_c(Complex value, int index) 
        {
            // Complex form of set_var: returns 0 after storing, or 1 when index has no slot in
            // variablen_c.
            if (variablen_c.Count - 1 >= index)
            {
                variablen_c[index] = value;
                return 0;
            }
            else { return 1; }
        }

        /// <summary>
        /// Accepts digits and both decimal separators, since the body was normalized to one of them
        /// before this runs. get_numbers handles signs, exponents and i itself.
        /// </summary>
        bool numbercheck(char c)
        {
            bool back = false;
            switch (c)
            {
                case '1': back = true; break;
                case '2': back = true; break;
                case '3': back = true; break;
                case '4': back = true; break;
                case '5': back = true; break;
                case '6': back = true; break;
                case '7': back = true; break;
                case '8': back = true; break;
                case '9': back = true; break;
                case '0': back = true; break;
                case '.': back = true; break;
                case ',': back = true; break;
                default: break;
            }
            return back;
        }

        /// <summary>
        /// Records one literal found at index. Without 'i' the imaginary text is "0". With 'i' the
        /// text before the sign is the real part and the digits after 'i' are the imaginary part,
        /// taking the sign before 'i'. Example: 3-i4 gives real 3 and imaginary -4; 3+i4 gives real
        /// 3 and imaginary 4.
        /// </summary>
        void add_listitem(string nsr, int index)
        {
            int p = 0;
            NumberToken zahl = new NumberToken();
            zahl.index = index;
            zahl.length = 0;
            zahl.z_string = "";
            zahl.c_string = "";
            // length covers the whole text, sign and i part included, so replace_numbers removes
            // the entire literal.
            zahl.length = nsr.Length;
            p = nsr.IndexOf('i');
            if (p == -1)
            {
                zahl.c_string = "0";
                zahl.z_string = nsr;
                z_replace.Add(zahl);
            }
            else
            {
                zahl.c_string = nsr.Substring(p + 1, nsr.Length - p - 1);
                if (nsr[p - 1] == '-') { zahl.c_string = '-' + zahl.c_string; }
                zahl.z_string = nsr.Substring(0, p - 1);
                z_replace.Add(zahl);
            }
        }

        /// <summary>
        /// Scans fxstr for literals and passes each one to add_listitem with its start index. A
        /// literal is digits and separators with an optional leading unary minus, an exponent
        /// written e or E with optional sign, and an imaginary part written +i or -i before digits.
        /// Any other char ends it.
        /// </summary>
        void get_numbers(string fxstr)
        {
            int count = -1;
            int zahl_index = 0;
            bool zahl_gefunden = false;
            string h_builder = "";
            // count starts at -1 and is advanced at the top, and the branches below may advance it
            // further to consume several chars at once.
            while (count < fxstr.Length - 1) 
            {
                count++;
                if (numbercheck(fxstr[count]) & zahl_gefunden == false)
                {//start suchen
                    zahl_gefunden = true;
                    h_builder = "";
                    zahl_index = count;
                    // A minus as the very first char joins a literal that starts at index 1, as in
                    // -3 at the start of the body.
                    if (count == 1 & fxstr[0] == '-') {
                        h_builder = "-";
                        zahl_index = 0; //Zahl steht am Anfang des Strings und ist negativ
                    }
                    // A minus after ( ^ * / - or + is unary and joins the literal. Example 2--3:
                    // the second minus follows a minus, so the literal is -3 and 2-(-3) evaluates
                    // to 5. After a digit, ')' or an argument char the minus stays an operator.
                    if (count > 1 && fxstr[count - 1] == '-')
                    {//Negative Zahl am Anfang
                        if (fxstr[count - 2] == '(') { h_builder = "-"; zahl_index = count-1; }
                        if (fxstr[count - 2] == '^') { h_builder = "-"; zahl_index = count-1; }
                        if (fxstr[count - 2] == '*') { h_builder = "-"; zahl_index = count-1; }
                        if (fxstr[count - 2] == '/') { h_builder = "-"; zahl_index = count-1; }
                        if (fxstr[count - 2] == '-'){ h_builder = "-"; zahl_index = count-1; }
                        if (fxstr[count - 2] == '+'){ h_builder = "-"; zahl_index = count-1; }
                    }
                    // Appends the first digit. If more text follows, count is advanced so the
                    // block below examines the next char in the same iteration.
                    h_builder = h_builder + fxstr[count];
                    if (count < fxstr.Length - 1)
                    { count++; }
                    else 
                    { 
                        // A single digit at the end of the text is a complete literal.
                        zahl_gefunden = false;
                        add_listitem(h_builder, zahl_index);
                        h_builder = ""; 
                    }
                }
                if (zahl_gefunden == true)
                {
                    // Digits and separators extend the literal; any other char goes to the switch.
                    if (numbercheck(fxstr[count]))
                    {
                        h_builder = h_builder + fxstr[count];
                    }
                    else
                    { 
                        //evtl. Komplexe Zahl erinnern
                        switch(fxstr[count])
                        {
                            // E or e with a digit after it appends e and that digit; with a sign
                            // and then a digit it appends e, the sign and the digit. E is written
                            // as e in the literal text. Further exponent digits arrive through the
                            // digit branch in later iterations, so 1e-15 is kept whole.
                            case 'E': if (count > fxstr.Length - 2) { continue; }
                                if (numbercheck(fxstr[count + 1])) 
                                { h_builder = h_builder + 'e' + fxstr[count + 1]; count++; continue; }
                                else
                                { 
                                    if (fxstr[count + 1] == '-') 
                                    {
                                        // A sign with no char after it ends the literal before the
                                        // E.
                                        if(count > fxstr.Length-3)
                                        {
                                            zahl_gefunden = false;
                                            add_listitem(h_builder, zahl_index);
                                            h_builder = ""; continue;
                                        }
                                        if (numbercheck(fxstr[count + 2]))
                                        {
                                            h_builder = h_builder + "e-" + fxstr[count + 2]; count++; count++; continue;
                                        }
                                        continue; 
                                    }
                                    if (fxstr[count+1]=='+')
                                    { 
                                        if(count > fxstr.Length-3)
                                        {
                                            zahl_gefunden = false;
                                            add_listitem(h_builder, zahl_index);
                                            h_builder = ""; continue;
                                        }
                                        if (numbercheck(fxstr[count + 2]))
                                        {
                                            h_builder = h_builder + "e+" + fxstr[count + 2]; count++; count++; continue;
                                        }
                                        continue; }
                                }
                                continue;
                            case 'e': if (count > fxstr.Length - 2) { continue; }
                                if (numbercheck(fxstr[count + 1])) 
                                { h_builder = h_builder + 'e' + fxstr[count + 1]; count++; continue; }
                                else
                                { 
                                    if (fxstr[count + 1] == '-') 
                                    { 
                                        if(count > fxstr.Length-3)
                                        {
                                            zahl_gefunden = false;
                                            add_listitem(h_builder, zahl_index);
                                            h_builder = ""; continue;
                                        }
                                        if (numbercheck(fxstr[count + 2]))
                                        {
                                            h_builder = h_builder + "e-" + fxstr[count + 2]; count++; count++; continue;
                                        }
                                        continue; 
                                    }
                                    if (fxstr[count + 1] == '+')
                                    {
                                        if(count > fxstr.Length-3)
                                        {
                                            zahl_gefunden = false;
                                            add_listitem(h_builder, zahl_index);
                                            h_builder = ""; continue;
                                        }
                                        if (numbercheck(fxstr[count + 2]))
                                        {
                                            h_builder = h_builder + "e+" + fxstr[count + 2]; count++; count++; continue;
                                        }
                                        continue;
                                    }
                                }
                                continue;
                            // After a literal, +i or -i followed by a digit continues it as the
                            // imaginary part, as in 3+i4; any other + or - ends the literal. Near
                            // the end of the text the literal ends without looking ahead.
                            case '+': 
                                if(count > fxstr.Length-3)
                                {
                                    zahl_gefunden = false;
                                    add_listitem(h_builder, zahl_index);
                                    h_builder = ""; continue;
                                } 
                                if(numbercheck(fxstr[count+2]))
                                {
                                    if (fxstr[count + 1] == 'i')
                                    {
                                        h_builder = h_builder + "+i" + fxstr[count + 2]; count++; count++; continue;
                                    }
                                }
                                zahl_gefunden = false;
                                add_listitem(h_builder, zahl_index);
                                h_builder = ""; continue;
                            case '-': 
                                if(count > fxstr.Length-3)
                                {
                                    zahl_gefunden = false;
                                    add_listitem(h_builder, zahl_index);
                                    h_builder = ""; continue;
                                } 
                                if(numbercheck(fxstr[count+2]))
                                {
                                    if (fxstr[count + 1] == 'i')
                                    {
                                        h_builder = h_builder + "-i" + fxstr[count + 2]; count++; count++; continue;
                                    }
                                }
                                zahl_gefunden = false;
                                add_listitem(h_builder, zahl_index);
                                h_builder = ""; continue;
                            default: break;
                        }
                        // Any char not handled above, such as * or ), ends the literal.
                        zahl_gefunden = false;
                        add_listitem(h_builder, zahl_index);
                        h_builder = "";
                    }
                }
            }
            // A literal that runs to the end of the text is emitted here.
            if (zahl_gefunden == true) 
            {
                add_listitem(h_builder, zahl_index);
            }
        }

        /// <summary>
        /// Replaces each literal recorded by get_numbers with a single '#' and parses its value
        /// into werte, or werte_c on the complex path. shift counts the chars removed by earlier
        /// replacements, since each one shortens the text by length - 1. Example 12+3.5: 12 at
        /// index 0 gives #+3.5 and shift 1, then 3.5 at 3 - 1 = 2 gives #+#, with werte 12 and 3.5.
        /// </summary>
        void replace_numbers(ref string hs)
        {
            string before;
            string after;
            int position = 0;
            int shift = 0;
            double zahl;
            double zahl_zreal;
            double zahl_zimg;
            bool fehler = true;
            z_replace.Clear();
            werte_c.Clear();

            // z_replace is rebuilt by get_numbers for this text.
            get_numbers(hs);

            foreach (NumberToken z in z_replace)
            {
                before = "";
                after = "";
                // The complex path parses both parts; the real path parses only the text before
                // any i, so an imaginary part is dropped there.
                if (complex == true)
                {
                    zahl_zreal = 0.0;
                    zahl_zimg = 0.0;
                    fehler = true;
                    try
                    {
                        // Both parts are parsed with nfi, so the separator must match the one the
                        // body was normalized to; a literal without i has imaginary text "0".
                        zahl_zreal = Convert.ToDouble(z.z_string, nfi);
                        zahl_zimg = Convert.ToDouble(z.c_string, nfi);
                    }
                    catch { fehler = false; comp_error = 7; }
                    if (fehler == true)
                    {
                        Complex temp = new Complex(zahl_zreal, zahl_zimg);
                        werte_c.Add(temp);
                    }
                }
                else
                {
                    zahl = 0.0;
                    fehler = true;
                    try { zahl = Convert.ToDouble(z.z_string, nfi); }
                    catch { fehler = false; comp_error = 7; }
                    if (fehler == true)
                    {
                        werte.Add(zahl);
                    }
                }
                position = z.index - shift;
                hs.Substring(position, z.length);
                // before and after rebuild the text around the literal's span.
                for (int i = 0; i < hs.Length; i++)
                { 
                    if (i < position) { before = before + hs[i]; }
                    if (i >= position + z.length) { after = after + hs[i]; }
                }
                //Neue Zahl einsetzen: ersetzter Wert + neue Zahl + Rest alte Zahl
                hs = before + '#' + after;
                shift = shift + z.length-1;
            }
        }
  
       
        /// <summary>
        /// Complex twin of pre_interpreter. Argument slots go to variablen_c as Complex zero and
        /// literals go to werte_c. Only \r\n pairs are removed as line breaks, and a trailing
        /// operator sets comp_error 6 instead of 8.
        /// </summary>
        public string pre_interpreter_c()
        {
            target = "";
            num_var = 0;
            if (expression.Length > 0)
            {
                if (expression.Length > 3 && expression[0] == 'f' & expression[1] == '(')
                {
                    test = "";
                    count = 2;
                    while (expression[count] != ')' & count < expression.Length - 1)
                    {
                        if (expression[count] != ',') { test = test + expression[count]; }
                        else
                        {
                            element.name = test;
                            element.length = element.name.Length;
                            element.position = args.Count;
                            args.Add(element);
                            test = "";
                        }

                        count++;
                    }
                    if (expression[count] != ')') { comp_error = 5; }
                    element.name = test;
                    element.length = element.name.Length;
                    element.position = args.Count;
                    args.Add(element);
                    num_var = count + 2;
                    num_var = (expression.IndexOf("=")) + 1;               
                }

                int max = 0;
                count = 0;
                // The same longest-first sort as in pre_interpreter.
                while (args.Count > 0)
                    {
                        max_element = (arguments)args[0];
                        max = args.IndexOf(max_element);
                        foreach (arguments el in args)
                        {
                            if (el.length >= max_element.length)
                            {
                                max_element = el;
                                max = args.IndexOf(max_element);
                            }
                        }
                        args2.Add(max_element);
                        args.RemoveAt(max);
                    }
                args = args2;

                for (int i = num_var; i < expression.Length; i++)
                {
                    target = target + expression[i];
                }
                target = target.Replace(" ", "");
                target = target.Replace("\r\n", "");
                test = "(";
                target = target.Replace("ARCSIN(", "¤" + test);
                target = target.Replace("ARCTAN(", "¥" + test);
                target = target.Replace("ARCCOS(", "¦" + test);
                target = target.Replace("SINH(", "§" + test);
                target = target.Replace("TANH(", "¨" + test);
                target = target.Replace("COSH(", "©" + test);
                target = target.Replace("COTAN(", "ª" + test);
                target = target.Replace("TAN(", "«" + test);
                target = target.Replace("SIN(", "¬" + test);
                target = target.Replace("COS(", "\u00AD" + test);
                target = target.Replace("EXP(", "®" + test);
                target = target.Replace("LN(", "¯" + test);
                target = target.Replace("SQRT(", "°" + test);
                target = target.Replace("ABS(", "±" + test);
                target = target.Replace("LOG(", "²" + test);
                target = target.Replace("FAC(", "³" + test);
                target = target.Replace("PI", "´" + "()");
                target = target.Replace("RECIPROC(", "µ" + test);
                target = target.Replace("CONJUGATE(", "¶" + test);


                target = target.Replace("arcsin(", "¤" + test);
                target = target.Replace("arctan(", "¥" + test);
                target = target.Replace("arccos(", "¦" + test);
                target = target.Replace("sinh(", "§" + test);
                target = target.Replace("tanh(", "¨" + test);
                target = target.Replace("cosh(", "©" + test);
                target = target.Replace("cotan(", "ª" + test);
                target = target.Replace("tan(", "«" + test);
                target = target.Replace("sin(", "¬" + test);
                target = target.Replace("cos(", "\u00AD" + test);
                target = target.Replace("exp(", "®" + test);
                target = target.Replace("ln(", "¯" + test);
                target = target.Replace("sqrt(", "°" + test);
                target = target.Replace("abs(", "±" + test);
                target = target.Replace("log(", "²" + test);
                target = target.Replace("fac(", "³" + test);
                target = target.Replace("pi", "´" + "()");
                target = target.Replace("reciproc(", "µ" + test);
                target = target.Replace("conjugate(", "¶" + test);

                Complex c0;
                foreach (arguments element in args)
                {
                    if (element.name.Length > 0)
                    {
                        count = element.position;
                        // The same char 200 + position scheme as the real path; variablen_c gets
                        // one Complex zero per named argument.
                        target = target.Replace(element.name, ((char)(200 + count)).ToString());
                        c0 = new Complex(0.0, 0.0);
                        variablen_c.Add(c0);
                    }
                }

                //prüfen ob US Format oder nicht
                if (us_number == true) { target = target.Replace(",", "."); }
                else { target = target.Replace(".", ","); }

                // A literal such as 3+i4 becomes one '#' whose value is the Complex 3 + 4i.
                replace_numbers(ref target);

                op = target.Length;
                if (op > 1)
                {
                    char letzt = target[op - 1];
                    if (letzt == '+') comp_error = 6;
                    if (letzt == '-') comp_error = 6;
                    if (letzt == '*') comp_error = 6;
                    if (letzt == '/') comp_error = 6;
                    if (letzt == '^') comp_error = 6;
                }

                op = cl = 0;
                count = args.Count;
                // The same char and parenthesis checks as the real path.
                for (int i = 0; i < target.Length; i++)
                {
                    ascii = (short)target[i];
                    if (ascii != 35)
                    {
                        if (ascii >= (200 + count)) { comp_error = 2; }
                        if (ascii > 64 & ascii < 94) { comp_error = 2; }
                        if (ascii > 94 & ascii < 161) { comp_error = 2; }
                        if (ascii < 10) { comp_error = 2; }
                        if (ascii > 13 & ascii < 40) { comp_error = 2; }
                    }
                    if (target[i] == '(') op++;
                    if (target[i] == ')') cl++;
                    foreach (arguments element in args)
                    {
                        test = element.name;
                        switch (test)
                        {
                            case "RECIPROC": comp_error = 4; break;
                            case "CONJUGATE": comp_error = 4; break;
                            case "ARCSIN": comp_error = 4; break;
                            case "ARCTAN": comp_error = 4; break;
                            case "ARCCOS": comp_error = 4; break;
                            case "SINH": comp_error = 4; break;
                            case "COSH": comp_error = 4; break;
                            case "TANH": comp_error = 4; break;
                            case "SIN": comp_error = 4; break;
                            case "COS": comp_error = 4; break;
                            case "TAN": comp_error = 4; break;
                            case "COTAN": comp_error = 4; break;
                            case "EXP": comp_error = 4; break;
                            case "LN": comp_error = 4; break;
                            case "SQRT": comp_error = 4; break;
                            case "LOG": comp_error = 4; break;
                            case "FAC": comp_error = 4; break;
                            case "PI": comp_error = 4; break;

                            case "reciproc": comp_error = 4; break;
                            case "conjugate": comp_error = 4; break;
                            case "arcsin": comp_error = 4; break;
                            case "arctan": comp_error = 4; break;
                            case "arccos": comp_error = 4; break;
                            case "sinh": comp_error = 4; break;
                            case "cosh": comp_error = 4; break;
                            case "tanh": comp_error = 4; break;
                            case "sin": comp_error = 4; break;
                            case "cos": comp_error = 4; break;
                            case "tan": comp_error = 4; break;
                            case "cotan": comp_error = 4; break;
                            case "exp": comp_error = 4; break;
                            case "ln": comp_error = 4; break;
                            case "sqrt": comp_error = 4; break;
                            case "log": comp_error = 4; break;
                            case "fac": comp_error = 4; break;
                            case "pi": comp_error = 4; break;
                            
                            default: break;
                        }
                    }
                }
                if (op != cl) { comp_error = 3; }
                if (target == "") { comp_error = 1; }

                target2 = target;
                target = "";
                // The same implicit '*' rules as the real path.
                for (int i = 0; i < target2.Length; i++)
                {
                    target = target + target2[i];
                    if (i < target2.Length - 1)
                    {
                        if (target2[i] == 35 & target2[i + 1] > 163)
                            target = target + '*'; //Bsp: 2x -> 2*x
                        if (target2[i] == 35 & target2[i + 1] == '(')
                            target = target + '*'; //Bsp: 2( -> 2*(
                        if (target2[i] == ')' & target2[i + 1] == '(')
                            target = target + '*'; //Bsp: )( -> )*(
                        if (target2[i] > 199 & target2[i + 1] == '(')
                            target = target + '*'; //Bsp: x( -> x*(

                        if (target2[i] > 163 & target2[i + 1] > 163)
                            target = target + '*';
                        if (target2[i] == ')' & target2[i + 1] == 35)
                            target = target + '*'; //Bsp: FUNCTION(a/b)7X  
                        if (target2[i] == ')' & target2[i + 1] > 163)
                            target = target + '*'; //Bsp: FUNCTION(a/b)7X
                    }
                }

             

                return target;
            }
            comp_error = 1;
            return "";
        }

        /// <summary>
        /// Complex version of strichrechnung, applying the same pending-sum rules to fcx_c.
        /// </summary>
        void strichrechnung_c(char op_char) 
        {
            if (fcx_c.strich_gesetzt == false & fcx_c.punkt_gesetzt == false)
            {
                fcx_c.current_value = fcx_c.operand;
            }

            if (fcx_c.punkt_gesetzt == true)
            { 
                if (fcx_c.punkt_operation== '*') { fcx_c.operand = fcx_c.punkt * fcx_c.operand; }
                if (fcx_c.punkt_operation == '/') { fcx_c.operand = fcx_c.punkt / fcx_c.operand; }
                fcx_c.current_value = fcx_c.operand;
                fcx_c.punkt_gesetzt = false;
            }
            
            if (fcx_c.strich_gesetzt == true)
            {
                if (fcx_c.strich_operation == '+') { fcx_c.current_value = fcx_c.strich + fcx_c.operand; }
                if (fcx_c.strich_operation == '-') { fcx_c.current_value = fcx_c.strich - fcx_c.operand; }
                fcx_c.strich_gesetzt = false;
            }
            if (op_char == '+' | op_char == '-')
            {
                fcx_c.strich_gesetzt = true;
                fcx_c.strich = fcx_c.current_value;
                fcx_c.strich_operation = op_char;
            }
        }

        /// <summary>
        /// Complex version of punktrechnung, chaining * and / left to right on fcx_c.
        /// </summary>
        void punktrechnung_c(char op_char)
        {
            if (fcx_c.punkt_gesetzt == true)
            {
                if (fcx_c.punkt_operation == '*') { fcx_c.punkt = fcx_c.punkt * fcx_c.operand; }
                if (fcx_c.punkt_operation == '/') { fcx_c.punkt = fcx_c.punkt / fcx_c.operand; }
                fcx_c.punkt_operation = op_char;
            }
            else
            {
                fcx_c.punkt_gesetzt = true;
                fcx_c.punkt = fcx_c.operand;
                fcx_c.punkt_operation = op_char;
            }
        }

        /// <summary>
        /// Complex.Pow version of do_potenz.
        /// </summary>
        void do_potenz_c()
        {
            if (fcx_c.px == true)
            {
                fcx_c.operand = Complex.Pow(fcx_c.basis, fcx_c.exponent);
                fcx_c.px = false;
            }
        }

        /// <summary>
        /// This follows calculation() step for step, using Complex values. It adds conjugate (182),
        /// which the real path passes through unchanged.
        /// </summary>
        Complex calculation_c()
        {
            int code;
            Complex temp;
            int var_pos;
            double ks;
            bool this_is_the_end = false;
            // As on the real path, root left by the previous pass decides whether this pass takes
            // negative roots.
            bool second_pass = root; //Wurzel Zusatzlösung
            
            int count2 = 0;

            Stack stack = new Stack(20);

            fcx_c = new ComplexFxCalculator();
            was_root = false;

            if (comp_error == 0)
            {
                for (int count = 0; count < c_string.Length; count++)
                {
                    this_is_the_end = false;
                    code = Convert.ToByte(c_string[count]);
                    if (count == c_string.Length - 1)
                    {
                        switch (c_string[count])
                        {
                            case '+': this_is_the_end = true; break;
                            case '-': this_is_the_end = true; break;
                            case '*': this_is_the_end = true; break;
                            case '/': this_is_the_end = true; break;
                            default: break;
                        }
                    }

                    if (this_is_the_end == false) //es muss noch was gerechnet werden
                    {
                        switch (c_string[count])
                        {
                            // Literals are read from werte_c in the same order as on the real
                            // path.
                            case '#':
                                if (fcx_c.px) { fcx_c.exponent = (Complex)werte_c[count2]; }
                                else { fcx_c.operand = (Complex)werte_c[count2]; }
                                if (fcx_c.init) { fcx_c.current_value = fcx_c.operand; fcx_c.init = false; }
                                count2++;
                                break;
                            case '^':
                                if (fcx_c.px) { do_potenz_c(); }
                                fcx_c.px = true;
                                fcx_c.basis = fcx_c.operand;
                                break;
                            case '+':
                                do_potenz_c();
                                strichrechnung_c(c_string[count]);
                                break;
                            case '-':
                                do_potenz_c();
                                strichrechnung_c(c_string[count]);
                                break;
                            case '*':
                                do_potenz_c();
                                punktrechnung_c(c_string[count]);
                                break;
                            case '/':
                                do_potenz_c();
                                punktrechnung_c(c_string[count]);
                                break;
                            case '(':
                                stack.Push(fcx_c); //aktuelle Auswertungsfunktion in den Stack legen. 
                                fcx_c = new ComplexFxCalculator();
                                break;
                            case ')':
                                do_potenz_c();
                                strichrechnung_c('x'); //damit gespeichere Strich/Punktwerte zum letztem ausgewerteten Wert hinzugefügt werden. (fcx.current = letzter ausgewerteter Wert)
             
                                temp = fcx_c.current_value;

                                fcx_c = (ComplexFxCalculator)stack.Pop(); //alte Auswertungsfunktion wiederherstellen.

                                if (fcx_c.fx == true)//Funktionen werden hiermit berechnet, der Rest davon aber im nächsten Schritt
                                {
                                    switch (fcx_c.Funktion)
                                    {
                                        case 164: 
                                            // Degree mode scales Complex results and arguments by
                                            // the same factors as the real path.
                                            if (deg_rad) { temp = (Complex.Asin(temp) * (180 / Math.PI)); } 
                                            else { temp = Complex.Asin(temp); } 
                                            break; //arcsin
                                        case 165:
                                            if (deg_rad) { temp = (Complex.Atan(temp) * (180 / Math.PI)); } 
                                            else { temp = Complex.Atan(temp); } 
                                            break; //arctan
                                        case 166: 
                                            if (deg_rad) { temp = (Complex.Acos(temp) * (180 / Math.PI)); } 
                                            else { temp = Complex.Acos(temp); } 
                                            break; //arccos
                                        case 167: 
                                            if (deg_rad) { temp = Complex.Sinh(temp * Math.PI / 180); } 
                                            else { temp = Complex.Sinh(temp); } 
                                            break; //sinh
                                        case 168: 
                                            if (deg_rad) { temp = Complex.Tanh(temp * Math.PI / 180); } 
                                            else { temp = Complex.Tanh(temp); } 
                                            break; //tanh
                                        case 169: 
                                            if (deg_rad) { temp = Complex.Cosh(temp * Math.PI / 180); } 
                                            else { temp = Complex.Cosh(temp); } 
                                            break; //cosh
                                        case 170:
                                            if (deg_rad) { temp = 1 / Complex.Tan(temp * Math.PI / 180); }
                                            else { temp = 1 / Complex.Tan(temp); }
                                            break; //cotan
                                        case 171: 
                                            if (deg_rad) { temp = Complex.Tan(temp * Math.PI / 180); } 
                                            else { temp = Complex.Tan(temp); } 
                                            break; //tan   
                                        case 172: 
                                            if (deg_rad) { temp = Complex.Sin(temp * Math.PI / 180); }
                                            else { temp = Complex.Sin(temp); }
                                            break; //sin
                                        case 173: 
                                            if (deg_rad) { temp = Complex.Cos(temp * Math.PI / 180); }
                                            else { temp = Complex.Cos(temp); }
                                            break; //cos
                                        case 174: temp = Complex.Exp(temp); break; //e
                                        case 175: temp = Complex.Log(temp); break; //ln
                                        case 176:
                                            temp = Complex.Sqrt(temp);
                                            // As on the real path, every sqrt in the second pass
                                            // is negated.
                                            if (second_pass) { temp = temp * -1; was_root = true; }
                                            root = true;
                                            break; //sqrt
                                        // Complex.Abs yields the magnitude as a real number,
                                        // stored with imaginary part 0.
                                        case 177: temp = Complex.Abs(temp); break; //abs
                                        case 178: temp = Complex.Log10(temp); break; //lg
                                        // fac uses only the truncated real part; the imaginary
                                        // part is ignored.
                                        case 179: ks = 1; for (int i = 1; i <= (int)temp.Real; i++) { ks = i * ks; } temp = ks; break; //fac
                                        case 180: temp = Math.PI; break; //pi
                                        // reciproc and conjugate use the System.Numerics methods;
                                        // conjugate flips the sign of the imaginary part.
                                        case 181: temp = Complex.Reciprocal(temp); break;
                                        case 182: temp = Complex.Conjugate(temp); break;
                                        default: break;
                                    }
                                    fcx_c.fx = false;
                                }

                                //Ergebnis der Klammer als Operand vorhalten
                                fcx_c.operand = temp;
                                //Wenn Klammer-Ergebnis als Exponent ist wird der Wert übernommen
                                if (fcx_c.px)
                                {
                                    fcx_c.exponent = fcx_c.operand;
                                    do_potenz_c();
                                }

                                if (fcx_c.init | (fcx_c.strich_gesetzt == false & fcx_c.punkt_gesetzt == false))
                                {
                                    fcx_c.current_value = temp; fcx_c.init = false;
                                }
                                break;
                            case '$': break;
                            case '%': break;
                            case '&': break;
                            case '\'': break;
                            case ',': break;
                            case '.': break;
                            default: break;
                        }

                        if (code > 199) //Variablen
                        {
                            var_pos = code - 200;
                            // Argument chars read variablen_c, so their values must be set with
                            // set_var_c.
                            if (fcx_c.px) fcx_c.exponent = (Complex)variablen_c[var_pos];
                            else fcx_c.operand = (Complex)variablen_c[var_pos];
                            if (fcx_c.init) { fcx_c.current_value = fcx_c.operand; fcx_c.init = false; }
                        }
                    }

                    if (code > 163 & code < 183) //Funktion True wenn das aktuelle Zeichen eine der Funktionen ist
                    {
                        fcx_c.fx = true;
                        fcx_c.Funktion = code;
                    }
                }
                // Final flush as on the real path.
                do_potenz_c();
                strichrechnung_c('-'); //damit der letzte Wert hinzugefügt wird.
                return fcx_c.current_value;
            }
            return 0;
        }

        /// <summary>
        /// Complex counterpart of calculate: root_result_c receives the negated-root pass when a
        /// sqrt occurred. Example: sqrt(-4) returns 2i and leaves -2i in root_result_c.
        /// </summary>
        public Complex calculate_c()
        {
            Complex back = calculation_c();
            if (root == true)
            {
                root_result_c = calculation_c(); //Wurzel Zusatzlösung
                root = false;
            }
            return back;
        }
    }
}
