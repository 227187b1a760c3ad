/*
 * Evaluates arithmetic and comparison formulas over numbers, variables and named functions, some
 * of which sum account turnover or read stored results of a financial bill's rows. Parse splits
 * the text into Symbol tokens in m_equation, Infix2Postfix reorders them into m_postfix by
 * precedence, the Variables setter writes values into m_postfix, and EvaluatePostfix runs it on a
 * stack and stores Result or Error. The calls must come in that order, since each step reads the
 * list the previous one filled. Function calls go through EvaluateFunction, which hands unknown
 * names to an optional delegate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.AccessControl;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
	/// <summary>
	/// The account functions read their date range, document status and extra filter from the
	/// properties near the end of the class, so set those before EvaluatePostfix.
	/// </summary>
	public class Function
	{
	    private CFinBill finBill;
        private string expression;

		/// <summary>
		/// Set by Parse on a malformed number and by EvaluatePostfix when a step returns an Error
		/// symbol; both clear it when they start.
		/// </summary>
		protected bool m_bError = false;
		/// <summary>
		/// Only Parse resets this to "None"; EvaluatePostfix leaves the old text in place until a
		/// new error overwrites it.
		/// </summary>
		protected string m_sErrorDescription = "None";
		/// <summary>
		/// Keeps its previous value when EvaluatePostfix ends with anything other than exactly one
		/// symbol on the stack.
		/// </summary>
		protected double m_result;
		/// <summary>
		/// Symbols in the order they appear in the text, filled by Parse.
		/// </summary>
		protected ArrayList m_equation = new ArrayList();
        /// <summary>
        /// The same symbols in evaluation order, filled by Infix2Postfix; the Variables setter
        /// changes the values stored here.
        /// </summary>
        protected ArrayList m_postfix = new ArrayList();
        /// <summary>
        /// Called for function names EvaluateFunction does not recognise; while null, such names
        /// give an Error symbol.
        /// </summary>
        protected EvaluateFunctionDelegate m_defaultFunctionEvaluation = null;

		public double Result 
        {
			get 
            {
				return m_result;
			}
		}

		public ArrayList Equation 
        {
			get 
            {
				// Returns a shallow copy, so callers can't add to or reorder the list Parse built.
				return (ArrayList)m_equation.Clone();
			}
		}

		public ArrayList Postfix 
        {
			get 
            {
				// A shallow copy, so callers can't add to or reorder the list Infix2Postfix built.
				return (ArrayList)m_postfix.Clone();
			}
		}

        public EvaluateFunctionDelegate DefaultFunctionEvaluation
        {
            set
            {
                m_defaultFunctionEvaluation = value;
            }
        }

		public bool Error 
        {
			get 
            {
				return m_bError;
			}
		}

		public string ErrorDescription 
        {
			get 
            {
				return m_sErrorDescription;
			}
		}

		/// <summary>
		/// Parse gives a name the same value each time it appears, so Contains, which compares the
		/// boxed structs field by field, drops repeated names; pi and e are listed too, already
		/// holding their constants.
		/// </summary>
		public ArrayList Variables 
        {
			get
            {
				ArrayList vars = new ArrayList();
				foreach(Symbol sym in m_equation)
					if (sym.m_type == PType.Variable && !vars.Contains(sym))
						vars.Add(sym);
		 
				return vars;
			}
			// Copies each supplied value into every Variable in m_postfix with the same name, so
			// it must run after Infix2Postfix; supplied names absent from the formula are ignored,
			// and m_equation keeps its zeros.
			set
			{
                foreach (Symbol sym1 in value)
				{
                    for (int i = 0; i < m_postfix.Count; i++)
                    {
                        if (sym1.m_name == ((Symbol)m_postfix[i]).m_name && ((Symbol)m_postfix[i]).m_type == PType.Variable)
                        {
                            // Symbol is a struct, so the element is unboxed to a copy, changed and
                            // stored back; without the store back the new value would be lost.
                            Symbol sym = (Symbol)m_postfix[i];
                            sym.m_value = sym1.m_value;
                            m_postfix[i] = sym;
                        }
                    }
                }
			}
		}

		/// <summary>
		/// FinBill is searched by the row function, and OldColumn picks which stored result that
		/// function returns.
		/// </summary>
		public Function(CFinBill xFinBill, bool xOldColumn)
		{
		    FinBill = xFinBill;
		    OldColumn = xOldColumn;
        }

        public string Expression
        {
            get { return expression; }
            set { expression = value; }
        }

        /// <summary>
        /// Tokenises with three states: 1 reads single-character symbols, 2 collects a number of
        /// digits and dots, 3 collects a name of a letter followed by letters or digits. A number
        /// or name ends at the first character that doesn't fit, and that character is classified
        /// at once as a comma, bracket or operator. For "3*-2": 3 becomes a Value, '*' follows a
        /// Value so it is a binary Operator, and '-' follows an Operator so it is a UnaryOperator.
        /// </summary>
        public void Parse(string equation)
		{
            // Keeps the text as given, before spaces are removed.
            expression = equation;
            Symbol sym;
		    const int nStateLetter = 3;
			const int nStateNumber = 2;
			int nState = 1;
			string cToken = "";
			// Resets the error state and both lists, so nothing from an earlier formula survives
			// and Infix2Postfix later appends to an empty m_postfix.
			m_bError = false;
			m_sErrorDescription = "None";
			m_equation.Clear(); 
            m_postfix.Clear();
			int nPos = 0;
			// Removes every space, not only those at the ends, so "a b" becomes the single name
			// "ab".
			equation = equation.Trim(); // get rid of spaces
			while((nPos = equation.IndexOf(' ')) != -1)
				equation = equation.Remove(nPos, 1);
			for(int nCount=0;nCount<equation.Length;nCount++)
			{
				switch(nState)
				{
					case 1:		// normal mode
						// A digit starts a number and a letter starts a name; any other character,
						// a lone '.' included, becomes a one-character symbol.
						if(Char.IsNumber(equation[nCount]))
						{
							nState = nStateNumber;
							cToken += equation[nCount];
						}
						else if(Char.IsLetter(equation[nCount]))
						{
							nState = nStateLetter;
							cToken += equation[nCount];
						}
						else // operator
						{
							 sym.m_name = equation[nCount].ToString();
							 sym.m_value = 0.0d;
							 switch(sym.m_name)
							 {
								case ",":
									sym.m_type = PType.Comma;
									break;
								case "(" :
								case ")":
								case "[" :
								case "]":
								case "{" :
								case "}" :
									sym.m_type = PType.Bracket;
									break;
								default:
									// A sign is unary when it opens the formula or follows
									// anything other than a number, a variable or a closing
									// bracket, so '-' after '(' or after another operator negates.
									switch (m_equation.Count)
                                    {
                                        case 0:
                                            // first symbol
                                            sym.m_type = PType.UnaryOperator;
                                            break;
                                        default:
                                            // preceded by "number" or ")" or variable
                                            if ( (((Symbol)m_equation[m_equation.Count - 1]).m_type == PType.Value       )      ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_type == PType.Variable    )      ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == ")"               )      ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == "]"               )      ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == "}"               ))
                                                sym.m_type = PType.Operator;
                                            else
                                                sym.m_type = PType.UnaryOperator;
                                            break;
									}
								    break;
							 }
							 m_equation.Add(sym);continue;
						}continue;
					case 2:	 // in numeric mode
						// Letters right after digits, as in "2x", stop parsing with an error;
						// symbols already in m_equation stay there.
						if(Char.IsNumber(equation[nCount]) || equation[nCount]=='.')
						{
							cToken += equation[nCount];
						}
						else if(Char.IsLetter(equation[nCount]))
						{
							// error!
							m_bError = true;
							m_sErrorDescription = "Invalid number: " + cToken + equation[nCount] + ".";
							return;
						}
						else // done collecting number
						{
							// Any other character ends the number: the number is added as a Value,
							// then the ending character is classified as in state 1.
							nState = 1; // reset to normal
							sym.m_name = cToken;
							sym.m_value = double.Parse(cToken);
							sym.m_type = PType.Value;
							m_equation.Add(sym);
							sym.m_name = equation[nCount].ToString();
							sym.m_value = 0.0d;
							switch(sym.m_name)
							{
								case ",":
									sym.m_type = PType.Comma;
									break;
								case "(" :
								case ")":
								case "[" :
								case "]":
								case "{" :
								case "}" :
									sym.m_type = PType.Bracket;
									break;
								default:
									switch(m_equation.Count)
									{
										case 0:
											// first symbol
											sym.m_type = PType.UnaryOperator;
											break;
										default:
											// preceded by "number" or ")" or variable
                                            if ((((Symbol)m_equation[m_equation.Count - 1]).m_type == PType.Value) ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_type == PType.Variable) ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == ")") ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == "]") ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == "}"))
                                                sym.m_type = PType.Operator;
                                            else
                                                sym.m_type = PType.UnaryOperator;
                                            break;
									}break;
							} 
							m_equation.Add(sym);
							cToken = "";
						}continue;
					case 3:	// variable
						// Digits may follow the first letter, so "x1" is one name.
						if(Char.IsLetterOrDigit(equation[nCount]))
						{
							cToken += equation[nCount];
						}
						else
						{
							nState = 1; // reset to normal
							sym.m_name = cToken;
							sym.m_value = 0.0d;
							// A name directly followed by '(' becomes a Function, and the '('
							// itself is added next as a Bracket; other names are Variables, valued
							// 0 except pi and e.
							if(equation[nCount]=='(')
							{
								sym.m_type=PType.Function;
							}
							else
							{
								if(sym.m_name=="pi") sym.m_value = Math.PI;
								if(sym.m_name=="e")  sym.m_value = Math.E;
								sym.m_type = PType.Variable;
							}
							m_equation.Add(sym);
							sym.m_name = equation[nCount].ToString();
							sym.m_value = 0.0d;
							switch(sym.m_name)
							{
								case ",":
									sym.m_type = PType.Comma;
									break;
								case "(" :
								case ")":
								case "[" :
								case "]":
								case "{" :
								case "}" :
									sym.m_type = PType.Bracket;
									break;
								default:
									switch(m_equation.Count)
									{
										case 0:
											// first symbol
											sym.m_type = PType.UnaryOperator;
											break;
										default:
											// preceded by "number" or ")" or variable
                                            if ((((Symbol)m_equation[m_equation.Count - 1]).m_type == PType.Value) ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_type == PType.Variable) ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == ")") ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == "]") ||
                                                 (((Symbol)m_equation[m_equation.Count - 1]).m_name == "}"))
                                                sym.m_type = PType.Operator;
                                            else
                                                sym.m_type = PType.UnaryOperator;
                                            break;
									}break;
							} 
							m_equation.Add(sym);
							cToken = "";
						}
						continue;
				}
			}
			// add the "leftover"
			if(cToken != "")
			{
				sym.m_name = cToken;
				if(nState == nStateNumber)
				{
					sym.m_value = double.Parse(cToken);
					sym.m_type = PType.Value;
				}
				else
				{
					if(sym.m_name=="pi") 
						sym.m_value = Math.PI;
					else if(sym.m_name=="e") 
						sym.m_value = Math.E;
					else 
						sym.m_value = 0.0d;
					sym.m_type = PType.Variable;
				}
				m_equation.Add(sym);
			}
		}

		/// <summary>
		/// Converts m_equation to postfix with an operator stack. Operands go straight out, opening
		/// brackets are pushed, and a closing bracket moves operators out down to its opening
		/// bracket, dropping both. Binary operators, functions and commas first move out stacked
		/// operators of equal or higher Precedence, so equal levels group left to right: 2^3^2
		/// gives 2 3 ^ 2 ^, which evaluates to 64. Appends to m_postfix, relying on Parse to have
		/// cleared it.
		/// </summary>
		public void Infix2Postfix()
		{
			Symbol sym,opr;
            Stack opStack = new Stack();

            foreach (Symbol sym1 in m_equation)
			{
                sym = sym1;
                if (sym.m_type == PType.Value || sym.m_type == PType.Variable) // if an operand
                {
					m_postfix.Add(sym);
				}
				else if(sym.m_name=="(" || sym.m_name=="[" || sym.m_name=="{")
				{
					opStack.Push(sym);
				}
				else if(sym.m_name==")" || sym.m_name=="]" || sym.m_name=="}")
				{
					// pop and append to postfix until a left bracket is encountered
					// and discard both left and right brackets
					if(opStack.Count > 0)
					{
						opr = (Symbol)opStack.Pop();
						while(opr.m_name!="(" && opr.m_name!="[" && opr.m_name!="{")
						{
							m_postfix.Add(opr);
							opr = (Symbol)opStack.Pop();
						}
					}
				}
                else if (sym.m_type == PType.UnaryOperator)
                {
					// unary operator -- push without popping
                    opStack.Push(sym);
                }
                else
				{
					// operators and functions
					if(opStack.Count > 0)
					{
						// Brackets are not operator types, so they stop the loop and nothing
						// inside a bracket moves past it. The loop also stops when the stack
						// empties, so the last popped symbol is checked again after it: output if
						// it qualifies, otherwise pushed back.
						opr = (Symbol)opStack.Pop();
						while(opStack.Count != 0					       											  &&
                              (opr.m_type==PType.UnaryOperator || opr.m_type==PType.Operator || opr.m_type==PType.Function || opr.m_type == PType.Comma) && Precedence(opr)>=Precedence(sym))
							{
								m_postfix.Add(opr);
								opr = (Symbol)opStack.Pop();
							}
						if((opr.m_type == PType.UnaryOperator ||  opr.m_type == PType.Operator || opr.m_type == PType.Function || opr.m_type == PType.Comma) && Precedence(opr)>= Precedence(sym))
							m_postfix.Add(opr);
						else
							opStack.Push(opr);
					}
                    // A comma, with Precedence 0, first moves out every operator of its argument,
                    // then stays on the stack until the next comma or the closing bracket moves it
                    // out, so "iif(a,b,c)" becomes a b , c , iif.
                    opStack.Push(sym);
				}
			}
			// while stack not empty append operator to sym
			while(opStack.Count > 0)
			{
				opr = (Symbol)opStack.Pop();
				m_postfix.Add(opr);
			}
		}
		
		/// <summary>
		/// Runs m_postfix on a stack: operands are pushed, operators pop one or two operands and
		/// push a Result, commas are pushed as markers, and a function takes its arguments off the
		/// stack. The first Error symbol sets Error and ErrorDescription and stops evaluation.
		/// Result is assigned only when exactly one symbol remains. A missing operand makes
		/// Stack.Pop throw InvalidOperationException.
		/// </summary>
		public void EvaluatePostfix()
		{
			Symbol sym,sym1,sym2,opr,arg;
			Stack opStack = new Stack();
            ArrayList args = new ArrayList();
			m_bError=false;
            foreach (Symbol sym3 in m_postfix)
			{
                sym = sym3;
                if (sym.m_type == PType.Value || sym.m_type == PType.Variable || sym.m_type == PType.Result)
                    opStack.Push(sym);
                else if (sym.m_type == PType.UnaryOperator)
				{
                    sym1 = (Symbol)opStack.Pop();
                    opr = Evaluate(sym, sym1);
                    if (opr.m_type == PType.Error)
					{
						m_bError=true;
						m_sErrorDescription = opr.m_name;
						return;
					}
					opStack.Push(opr);
				}
				else if(sym.m_type==PType.Operator)
				{
					// The right operand is on top, so it is popped first: for 8 2 / sym2 is 2 and
					// sym1 is 8, giving 4.
					sym2 = (Symbol)opStack.Pop();
					sym1 = (Symbol) opStack.Pop();

					opr = Evaluate(sym1,sym,sym2);
					if(opr.m_type==PType.Error)
					{
						m_bError=true;
						m_sErrorDescription = opr.m_name;
						return;
					}
					opStack.Push(opr);
				}
				else if(sym.m_type == PType.Comma)
				{
					// Kept as a marker that the function below reads to split its arguments.
					opStack.Push(sym);
				}
				else if(sym.m_type==PType.Function)
				{
                    // The top symbol decides the call: an operand is a single argument, a comma
                    // means several, and anything else or an empty stack means none.
                    args.Clear();
					if(opStack.Count == 0)
					{
						opr = EvaluateFunction(sym.m_name);
						if(opr.m_type == PType.Error)
						{
							m_bError = true;
							m_sErrorDescription = opr.m_name;
							return;
						}
						opStack.Push(opr);
						continue;
					}
					arg = (Symbol)opStack.Pop();
					if(arg.m_type == PType.Value
						|| arg.m_type == PType.Variable
						|| arg.m_type == PType.Result)
					{
						opr = EvaluateFunction(sym.m_name,arg);
						if(opr.m_type == PType.Error)
						{
							m_bError = true;
							m_sErrorDescription = opr.m_name;
							return;
						}
						opStack.Push(opr);
					}
					else if(arg.m_type == PType.Comma)
					{
						// Each comma sits above the argument after it, so arguments are collected
						// last to first: for a b , c , iif the stack holds a, b, comma, c, comma,
						// and args becomes [c, b, a].
						while(arg.m_type == PType.Comma)
						{
							arg = (Symbol)opStack.Pop();
							args.Add(arg);
							arg = (Symbol)opStack.Pop();
						}
						args.Add(arg);
						opr = EvaluateFunction(sym.m_name,args.ToArray());
						if(opr.m_type == PType.Error)
						{
							m_bError = true;
							m_sErrorDescription = opr.m_name;
							return;
						}
						opStack.Push(opr);
					}
					else
					{
						// The symbol is not an argument, so it is put back and the function is
						// called with none.
						opStack.Push(arg);
						opr = EvaluateFunction(sym.m_name);
						if(opr.m_type == PType.Error)
						{
							m_bError = true;
							m_sErrorDescription = opr.m_name;
							return;
						}
						opStack.Push(opr);
					}
				}
			}
			if(opStack.Count == 1)
			 {
				opr = (Symbol)opStack.Pop();
				m_result = opr.m_value;
			 }
		}

		/// <summary>
		/// Higher binds tighter. Functions (5) outrank unary signs and '^' (4), then * / % (3), + -
		/// (2), and the comparisons &gt; &lt; = # (1). Comma gets 0 so it moves out every operator
		/// of its own argument, and unknown names get -1.
		/// </summary>
		protected int Precedence(Symbol sym)
		{
			switch(sym.m_type)
			{
                case PType.Bracket: return 7;
                case PType.Function: return 5;
                case PType.UnaryOperator: return 4;
                case PType.Comma: return 0;
				default:
					switch(sym.m_name)
					{
						case "^": return 4;
						case "*": 
						case "/":
						case "%":  return 3;
						case "+": 
						case "-": return 2;
						case ">":
						case "<":
						case "=":
						case "#": return 1;
						default : return -1;
					}
			}
		}

		/// <summary>
		/// '+' keeps the value and '-' negates it; any other sign returns an Error symbol. The
		/// joined name is used only in messages.
		/// </summary>
		protected Symbol Evaluate(Symbol opr,Symbol sym1)
		{
			Symbol sym;

			sym.m_name = opr.m_name + sym1.m_name; // for error message
			sym.m_type = PType.Result;
			sym.m_value = 0.0d;

			switch (opr.m_name)
            {
                case "+":
                    sym.m_value = sym1.m_value;
                    break;
                case "-":
                    sym.m_value = -1 * sym1.m_value;
                    break;
                default:
				    sym.m_type = PType.Error;
                    sym.m_name = "Undefine unary operator: " + opr.m_name + ".";
				    break;
			}
            return sym;
		}

        /// <summary>
        /// Returns a Result symbol, or an Error symbol for division by zero or an unknown operator,
        /// which EvaluatePostfix reports. Comparisons give 1 or 0, and '#' tests inequality, so
        /// 3&gt;2 gives 1 and 3#3 gives 0.
        /// </summary>
        protected Symbol Evaluate(Symbol sym1, Symbol opr, Symbol sym2)
        {
			Symbol sym;

			sym.m_name = sym1.m_name + opr.m_name + sym2.m_name; // for error message
			sym.m_type = PType.Result;
			sym.m_value = 0.0d;

			switch(opr.m_name)
			{
				case "^": sym.m_value = Math.Pow(sym1.m_value,sym2.m_value); break;
				case "/": 
					if(sym2.m_value != 0.0)
						sym.m_value = sym1.m_value / sym2.m_value;
					else
					{
						sym.m_name = "Divide by Zero.";
						sym.m_type = PType.Error;
					}
					break;
				case "*": sym.m_value = sym1.m_value * sym2.m_value; break;
				// With a zero divisor '%' yields NaN instead of an error.
				case "%": sym.m_value = sym1.m_value % sym2.m_value; break;
				case "+": sym.m_value = sym1.m_value + sym2.m_value; break;
				case "-": sym.m_value = sym1.m_value - sym2.m_value; break;
                case "<": sym.m_value = sym1.m_value < sym2.m_value ? 1 : 0; break;
                case ">": sym.m_value = sym1.m_value > sym2.m_value ? 1 : 0; break;
                case "=": sym.m_value = sym1.m_value == sym2.m_value ? 1 : 0; break;
                case "#": sym.m_value = sym1.m_value != sym2.m_value ? 1 : 0; break;
                default:
				    sym.m_type = PType.Error;
				    sym.m_name = "Undefine operator: " + opr.m_name + ".";
				    break;
			}

		    return sym;
        }

        /// <summary>
        /// Matches the name case-insensitively, but the delegate receives it as written. args holds
        /// boxed Symbols, and with several arguments they arrive last first, so iif reads its first
        /// argument from args[2]. A wrong argument count gives an Error symbol.
        /// </summary>
        protected Symbol EvaluateFunction(string name, params object[] args)
		{
			Symbol sym;
            sym.m_name = "";
			sym.m_type = PType.Result;
			sym.m_value = 0.0d;

			switch(name.ToLower())
			{
			    case "iif":
			        if (args.Length == 3)
			        {
			            sym.m_name = name + "(" + ((Symbol) args[0]).m_value + "," + ((Symbol) args[1]).m_value + "," + ((Symbol) args[2]).m_value + ")";
                        // iif(c, x, y) yields x when c is nonzero and y otherwise: iif(0,5,7)
                        // gives 7.
                        sym.m_value = ((Symbol) args[2]).m_value != 0 ? ((Symbol) args[1]).m_value : ((Symbol) args[0]).m_value;
			        }
			        else
			        {
			            sym.m_name = "Invalid number of parameters in: " + name + ".";
			            sym.m_type = PType.Error;
			        }
			        break;
			    // The account functions truncate the argument to an int account code, so 101.9
			    // looks up 101; the b4 forms pass xOld, which counts only items dated before
			    // StartDate.
			    case "remain":
                    if (args.Length == 1)
                    {
                        sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
                        sym.m_value = getAmount((int)((Symbol)args[0]).m_value, EAccountTurnType.Remain, false);
                    }
                    else
                    {
                        sym.m_name = "Invalid number of parameters in: " + name + ".";
                        sym.m_type = PType.Error;
                    }
                    break;
                case "b4remain":
                    if (args.Length == 1)
                    {
                        sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
                        sym.m_value = getAmount((int)((Symbol)args[0]).m_value, EAccountTurnType.Remain, true);
                    }
                    else
                    {
                        sym.m_name = "Invalid number of parameters in: " + name + ".";
                        sym.m_type = PType.Error;
                    }
                    break;
                case "debit":
                    if (args.Length == 1)
                    {
                        sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
                        sym.m_value = getAmount((int)((Symbol)args[0]).m_value, EAccountTurnType.Debit, false);
                    }
                    else
                    {
                        sym.m_name = "Invalid number of parameters in: " + name + ".";
                        sym.m_type = PType.Error;
                    }
                    break;
                case "b4debit":
                    if (args.Length == 1)
                    {
                        sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
                        sym.m_value = getAmount((int)((Symbol)args[0]).m_value, EAccountTurnType.Debit, true);
                    }
                    else
                    {
                        sym.m_name = "Invalid number of parameters in: " + name + ".";
                        sym.m_type = PType.Error;
                    }
                    break;
                case "credit":
                    if (args.Length == 1)
                    {
                        sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
                        sym.m_value = getAmount((int)((Symbol)args[0]).m_value, EAccountTurnType.Credit, false);
                    }
                    else
                    {
                        sym.m_name = "Invalid number of parameters in: " + name + ".";
                        sym.m_type = PType.Error;
                    }
                    break;
                case "b4credit":
                    if (args.Length == 1)
                    {
                        sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
                        sym.m_value = getAmount((int)((Symbol)args[0]).m_value, EAccountTurnType.Credit, true);
                    }
                    else
                    {
                        sym.m_name = "Invalid number of parameters in: " + name + ".";
                        sym.m_type = PType.Error;
                    }
                    break;
                // Uses the first FinBill item whose OrderNo equals the truncated argument, reading
                // TempOldResult when OldColumn is set and TempResult otherwise; no match gives 0.
                case "row":
                    if (args.Length == 1)
			        {
                        sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
                        sym.m_value = 0d;
                        foreach (CFinBillItem item in FinBill.Items)
                        {
                            if (item.OrderNo == (int) ((Symbol) args[0]).m_value)
                            {
		                        sym.m_value = OldColumn ? item.TempOldResult : item.TempResult;
		                        break;
		                    }
		                }
                    }
                    else
                    {
                        sym.m_name = "Invalid number of parameters in: " + name + ".";
                        sym.m_type = PType.Error;
                    }
                    break;
                case "sqrt":		//square roots
				    if(args.Length==1)
				    {
					    sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
					    sym.m_value = Math.Sqrt (((Symbol)args[0]).m_value);
				    }
				    else
				    {
					    sym.m_name = "Invalid number of parameters in: "+ name + ".";
					    sym.m_type = PType.Error;
				    }
				    break;
				case "abs":		//Absolute values
				    if(args.Length==1)
				    {
					    sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
					    sym.m_value = Math.Abs(((Symbol)args[0]).m_value);
				    }
				    else
				    {
					    sym.m_name = "Invalid number of parameters in: "+ name + ".";
					    sym.m_type = PType.Error;
				    }
				    break;
				case "exp":		//Exponential
				    if(args.Length==1)
				    {
					    sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
					    sym.m_value = Math.Exp(((Symbol)args[0]).m_value);
				    }
				    else
				    {
					    sym.m_name = "Invalid number of parameters in: "+ name + ".";
					    sym.m_type = PType.Error;
				    }
				    break;
				// The delegate's Symbol is returned unchanged, so it must set m_type to Error for
				// EvaluatePostfix to report a failure.
				default:		//if not found
                    if (m_defaultFunctionEvaluation != null)
                        sym = m_defaultFunctionEvaluation(name, args);
                    else
                    {
                        sym.m_name = "Function: " + name + ", not found.";
                        sym.m_type = PType.Error;
                    }
				    break;
			}
			
			return sym;
		}

        /// <summary>
        /// Read by getAmount: DocStatus becomes a bit-mask condition, StartDate and EndDate bound
        /// ItemDate, and ExtraCondition is merged into the query as given.
        /// </summary>
        public int DocStatus { get; set; }

        public string EndDate { get; set; }

        public string StartDate { get; set; }

        public string ExtraCondition { get; set; }

        public CFinBill FinBill
        {
            get { return finBill; }
            set { finBill = value; }
        }

        public bool OldColumn { get; set; }

        /// <summary>
        /// Sums Debit and Credit of CGenLdItem rows for the account with this code and every
        /// account whose Path starts with its Path, filtered by date, DocStatus, ExtraCondition and
        /// the doc-kind condition from AccessMgr. An unknown code gives 0. Remain is debit minus
        /// credit: debit 500 and credit 200 give 300.
        /// </summary>
        private double getAmount(int xAccountCode, EAccountTurnType xAccountTurnType, bool xOld)
        {
            CAccount xAccount = CTree<CAccount>.GetByCode((long)xAccountCode);
            if(xAccount == null)
                return 0;
            QueryParam xQueryParam = new QueryParam();
            xQueryParam.Select = "sum({0}.Debit) , sum({0}.Credit)";
            // With xOld only items whose ItemDate is less than StartDate count; otherwise the date
            // condition is built from StartDate and EndDate.
            string xParamC = Condition.Merge((xOld ? Condition.MakeLessThan("{0}.ItemDate", StartDate) : Condition.Make("{0}.ItemDate", StartDate, EndDate)),
                Condition.MakeStartsWith("{0}.Account.Path", xAccount.Path),
                Condition.MakeBitMask<EDocStatus>("{0}.GenericDoc.DocStatus", DocStatus), ExtraCondition, AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"));
            xQueryParam.Condition = xParamC;
            object[] xData = CPersistable.Get<object[], CGenLdItem>(xQueryParam);
            
            
            double remainamount = 0.0;
            // The null-conditional index keeps a null query result from throwing here; ValDouble
            // then receives null.
            double debit = CalrenorOther.ValDouble(xData?[0]);
            double credit = CalrenorOther.ValDouble(xData?[1]);
            switch(xAccountTurnType)
            {
                case EAccountTurnType.Debit:
                    remainamount = debit;
                    break;
                case EAccountTurnType.Credit:
                    remainamount = credit;
                    break;
                case EAccountTurnType.Remain:
                    remainamount = debit - credit;
                    break;
            }
            return remainamount;

        }
	}
}
