using System;
using System.Collections;
using System.Globalization;
using Solvorio.Common;
using Solvorio.Human.Properties;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Human
{
	/// <summary>
	/// Evaluates a text formula in three steps: Parse builds the infix symbol list, Infix2Postfix
	/// reorders it, and EvaluatePostfix computes Result. Functions such as tax, due and remain read
	/// from the employee cycle given to the constructor.
	/// </summary>
	public class Function
	{
		string expression;
		protected bool m_bError;	//is there an error?
		protected double m_result;	//holds the result
		protected string m_sErrorDescription = "None"; //holds the error message
		protected ArrayList m_equation = new ArrayList(); //holds the infix equation
		protected ArrayList m_postfix = new ArrayList();  //holds the postfix eqaution
		protected EvaluateFunctionDelegate m_defaultFunctionEvaluation;
		private CRedemption redemption;
		private CEmployeeCycle employeeCycle;
		private IList taxTable;
		private IList taxFormulas;
		private CWageReport wageReport;

		//read access to the protected
		public double Result
		{
			get{return m_result;}
		}
		
		//read access to the equations
		public ArrayList Equation
		{
			// Callers get a shallow copy, so adding or removing items does not change the stored
			// list.
			get{return (ArrayList)m_equation.Clone();}
		}
		
		//read access to the postfix equations
		public ArrayList Postfix
		{
			get{return (ArrayList)m_postfix.Clone();}
		}

		//provide access to set the default function evaluation delegate
		public EvaluateFunctionDelegate DefaultFunctionEvaluation
		{
			set{m_defaultFunctionEvaluation = value;}
		}
		
		//handle the setting, and getting of error flags and description
		public bool Error
		{
			get{return m_bError;}
		}


		public string ErrorDescription
		{
			get{return m_sErrorDescription;}
		}

		//Allow getting and setting the values of the variables in the equation
		public ArrayList Variables
		{
			get
			{
				//hold the parsed variables
				ArrayList vars = new ArrayList();

				//loop through the equations
				foreach (Symbol s in m_equation)
				{
					//is this parsed character a variable?
					if (s.m_type == PType.Variable && !vars.Contains(s))
					{
						//add the variable to the list
						vars.Add(s);
					}
				}
				return vars;
			}
			// Symbol is a value type boxed in the ArrayList, so changing a field changes only a
			// copy; the copy must be written back into m_postfix. Only the postfix list is
			// updated, so this must run after Infix2Postfix and before EvaluatePostfix.
			set
			{
				//change the variable values in the postfix to
				//reflect their new values
				//loop through the given list of variables
				foreach (Symbol s1 in value)
				{
					//loop through the variables in the postfix
					for(int i=0;i<m_postfix.Count;i++)
					{
						//name's match and it is a variable?
						if (s1.m_name == ((Symbol)m_postfix[i]).m_name && ((Symbol)m_postfix[i]).m_type == PType.Variable)
						{
							//copy the symbol
							Symbol s2 = (Symbol)m_postfix[i];
							//change the value
							s2.m_value = s1.m_value;
							//put the symbol back
							m_postfix[i] = s2;
						}
					}
				}
			}
		}
		
		
		private EDocKind? docKind
		{
			get
			{
				// Null when there is no cycle, no wage cycle, or the group's kind is None.
				// EmployeeGroup itself must not be null once WageCycle is set.
				return employeeCycle==null || employeeCycle.WageCycle == null || employeeCycle.WageCycle.EmployeeGroup.DocKind == EDocKind.None ? (EDocKind?)null : (EDocKind)employeeCycle.WageCycle.EmployeeGroup.DocKind;
			}
		}
		
		/////End of Read Write Methods
		//The following methods are public methods that are exposed for use
		public Function(CEmployeeCycle xEmployeeCycle, IList xTaxTable)
		{
			employeeCycle = xEmployeeCycle;
			taxTable = xTaxTable;
		}

		/// <summary>
		/// Only this constructor and the one taking tax formulas make row() usable.
		/// </summary>
		public Function(CEmployeeCycle xEmployeeCycle, IList xTaxTable, CRedemption xRedemption)
		{
			employeeCycle = xEmployeeCycle;
			taxTable = xTaxTable;
			redemption = xRedemption;
		}

		public Function(CEmployeeCycle xEmployeeCycle, IList xTaxTable, IList xTaxFormulas)
		{
			employeeCycle = xEmployeeCycle;
			taxTable = xTaxTable;
			this.taxFormulas = xTaxFormulas;
		}

		public Function(CEmployeeCycle xEmployeeCycle, IList xTaxTable, CWageReport xWageReport)
		{
			employeeCycle = xEmployeeCycle;
			taxTable = xTaxTable;
			wageReport = xWageReport;
		}

		public string Expression {
			get {
				return expression;
			}
			set {
				expression = value;
			}
		}
		
		//parse an infix equation clearing out any old equations and errors
		public void Parse(string equation)
		{
			Symbol sym = default(Symbol); //holds the parsed item

			try	{
				expression = equation;
			
				//counter for the state machine
				int state = 1; //1=ready 2=num 3=name

				//we'll build up numbers and names in here as we move along the equation
				string build = ""; 

				m_bError = false; //no errors yet
				m_sErrorDescription = "None";

				//clear out the old equation just in case..
				m_equation.Clear();

				//clear out the old postfix just in case..
				m_postfix.Clear();

				//index of the found char
				int ndx;

				equation = equation.Trim();

				//strip out any whitespace (non-printing chars) from the equation
				while ((ndx = equation.IndexOf(' ')) != -1)	{
					// Only space characters are removed; Trim strips other whitespace only at the
					// ends.
					equation = equation.Remove(ndx,1);
				}
				
				//ok, let's go through the equation one char at a time
				for (int i=0; i < equation.Length; i++)	{
					switch (state) {	//what is the state
						//----------------------
						case 1:	//READY
							if (char.IsNumber(equation[i])) { //is it a number?
								state = 2;	//change the state
								build += equation[i].ToString(); //save the char, build up the number
							} else if (char.IsLetter(equation[i])) { //a has a name?
								state = 3;	//change the state
								build += equation[i].ToString(); //save the char, build up the name
							} else {
								sym.m_name = equation[i].ToString();
								sym.m_value = 0;
								switch(sym.m_name)
								{
									case "(":case ")":case"{":case "}":case"[":case "]":
										sym.m_type = PType.Bracket;
										break;
									case ",":
										sym.m_type = PType.Comma;
										break;
									default:
										// A symbol is binary only after a value, a variable or a
										// closing bracket; anywhere else, such as at the start,
										// after "(" or after another operator, it is unary. So
										// "2*-3" reads as 2 * (-3).
										if(m_equation.Count == 0)
											sym.m_type =  PType.UnaryOperator;
										else if(((Symbol)m_equation[m_equation.Count-1]).m_type == PType.Value
											|| ((Symbol)m_equation[m_equation.Count-1]).m_type == PType.Variable
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == ")"
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == "]"
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == "}")
											sym.m_type = PType.Operator;
										else
											sym.m_type = PType.UnaryOperator;
										break;
								}
								m_equation.Add(sym);
							}
							break;
						//---------------------
						case 2: //NUM
							if(char.IsNumber(equation[i]) || equation[i]=='.')
								build +=equation[i].ToString();
							else {
								// A letter directly after a number is rejected, so "2x+1" fails to
								// parse.
								if (char.IsLetter(equation[i])) throw new Exception("Unexpected character after number: " + equation[i]);
								state = 1;
								sym.m_name = build;
								// Invariant culture makes '.' the decimal separator whatever the
								// machine's culture. A number such as "1.2.3" is accepted while
								// building and fails here.
								sym.m_value = Convert.ToDouble(build,CultureInfo.InvariantCulture.NumberFormat);
								sym.m_type = PType.Value;
								m_equation.Add(sym);
								sym.m_name = equation[i].ToString();
								sym.m_value = 0;
								switch(sym.m_name)
								{
									case "(":case ")":case"{":case "}":case"[":case "]":
										sym.m_type = PType.Bracket;
										break;
									case ",":
										sym.m_type = PType.Comma;
										break;
									default:
										if(m_equation.Count == 0)
											sym.m_type =  PType.UnaryOperator;
										else if(((Symbol)m_equation[m_equation.Count-1]).m_type == PType.Value
											|| ((Symbol)m_equation[m_equation.Count-1]).m_type == PType.Variable
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == ")"
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == "]"
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == "}")
											sym.m_type = PType.Operator;
										else
											sym.m_type = PType.UnaryOperator;
										break;
								}
								m_equation.Add(sym);
								build = "";
							}
							break;
						//-----------------------
						case 3: //NAME
							if (char.IsLetterOrDigit(equation[i])) {
								build +=  equation[i].ToString();
							} else {
								state = 1;
								sym.m_name = build;
								sym.m_value = 0;
								// A name is a function only when "(" follows it directly;
								// otherwise it is a variable, starting at 0 unless it is pi or e.
								if(equation[i] == '(')
									sym.m_type = PType.Function;
								else
								{
									if(sym.m_name == "pi")
									{
										sym.m_value = 3.14159265358979;
									}
									else if(sym.m_name == "e")
									{
										sym.m_value = 2.71828182845905;
									}
									sym.m_type = PType.Variable;
								}
								m_equation.Add(sym);
								sym.m_name = equation[i].ToString();
								sym.m_value = 0;
								switch(sym.m_name)
								{
									case "(":case ")":case"{":case "}":case"[":case "]":
										sym.m_type = PType.Bracket;
										break;
									case ",":
										sym.m_type = PType.Comma;
										break;
									default:
										if(m_equation.Count == 0)
											sym.m_type =  PType.UnaryOperator;
										else if(((Symbol)m_equation[m_equation.Count-1]).m_type == PType.Value
											|| ((Symbol)m_equation[m_equation.Count-1]).m_type == PType.Variable
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == ")"
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == "]"
											|| ((Symbol)m_equation[m_equation.Count-1]).m_name == "}")
											sym.m_type = PType.Operator;
										else
											sym.m_type = PType.UnaryOperator;
										break;
								}
								m_equation.Add(sym);
								build = "";
							}
							break;
					} //end switch
				} //end for
				// A name at the very end can never be a function, since no "(" follows it.
				if (build != "") {
					sym.m_name = build;
					if (state == 2) {
						//store number
						sym.m_value = Convert.ToDouble(build,CultureInfo.InvariantCulture.NumberFormat);
						sym.m_type = PType.Value;
					} else {
						//store name
						if(sym.m_name == "pi")
						{
							sym.m_value = 3.14159265358979;
						}
						else if(sym.m_name == "e")
						{
							sym.m_value = 2.71828182845905;
						}
						else
							sym.m_value = 0.0;
						sym.m_type = PType.Variable;
					}
					m_equation.Add(sym);
				}
			}
			catch(Exception e)	{
				// Any parse failure is rethrown as a plain Exception whose text carries the
				// formula and the original message.
				throw new Exception("خطا در محاسبه عبارت" + Solvorio.Common.CalrenorOther.newline + expression + Solvorio.Common.CalrenorOther.newline + e.Message);
			}
		}

		//convert an infix equation into a postfix equation
		public void Infix2Postfix()	{
			// Appends to m_postfix without clearing it; only Parse clears it, so each Parse needs
			// exactly one call here.
			Symbol sym,tmp;
			Stack stack = new Stack(); //holds the popped symbol

			foreach(Symbol symbol in m_equation) {	//loop through the symbol list
				sym = symbol;
				if(sym.m_type == PType.Value || sym.m_type == PType.Variable) {
					m_postfix.Add(sym);
				} else if(sym.m_name == "(" || sym.m_name == "[" || sym.m_name == "{")
						stack.Push(sym);
				else if(sym.m_name == ")" || sym.m_name == "]" || sym.m_name == "}") {
					if(stack.Count > 0) {
						// Any opening bracket kind ends the pop. If the stack empties first, as in
						// "1+2)", Pop throws InvalidOperationException, which is not caught here.
						tmp = (Symbol)stack.Pop();
						while(tmp.m_name != "(" && tmp.m_name != "[" && tmp.m_name != "{") {
							m_postfix.Add(tmp);
							tmp = (Symbol)stack.Pop();
						}
					}
				} else if(sym.m_type == PType.UnaryOperator) {	//is it an operator
					stack.Push(sym);
				} else {
					//the symbol is the operator
					//pop off the stack an item
					if(stack.Count > 0) {
						tmp = (Symbol)stack.Pop();
						// Equal precedence pops too, so operators group to the left: 2^3^2 gives
						// (2^3)^2 = 64. Unary minus has the same precedence as ^, so -2^2 gives
						// (-2)^2 = 4.
						while(stack.Count != 0 && (tmp.m_type == PType.UnaryOperator || tmp.m_type == PType.Operator || tmp.m_type == PType.Function || tmp.m_type == PType.Comma) && Precedence(tmp)>=Precedence(sym)) {
							m_postfix.Add(tmp);
							tmp = (Symbol)stack.Pop();
						}

						// The while loop stops with one popped symbol still in hand; this decides
						// whether it goes to the output or back on the stack.
						if(tmp.m_type == PType.UnaryOperator || tmp.m_type == PType.Operator || tmp.m_type == PType.Function ||tmp.m_type == PType.Comma) {
							if(Precedence(tmp) >= Precedence(sym)) { 
								//push the returned symbol onto the output (postfix) stack
								m_postfix.Add(tmp);
							} else {
								//if its precedence is lower
								//push everything back on the stack
								stack.Push(tmp);
							}
						} else {
							//the last symbol wasn't part
							//of the equation, puch it back
							stack.Push(tmp);
						}
					}
					stack.Push(sym);
				}
			}
			// Operators and functions left on the stack go out last, after all operands.
			while(stack.Count > 0) {
				tmp = (Symbol)stack.Pop();
				m_postfix.Add(tmp);
			}
		}	

		//this method will evaluate the parsed infix equation
		public void EvaluatePostfix() {

			//the logic for this method is as follows:
			//loop through the symbols
			//1) if we dont have an operator (including unary) we
			//   push the variable back on the stack
			//2) If we have an operator, pop the appropriate number
			//   of arguments, evaluate, and push the result back on
			//   the stack

			//holds the result of the evaluation
			Symbol result; 

			//used for evaluating
			//note that for unary operators
			//we'll only use leftOperand...
			Symbol leftOperand;
			Symbol rightOperand;
			
			//hold the eval stack
			Stack evalStack = new Stack();

			//for function evaluation
			ArrayList arguments = new ArrayList();

			// On an error symbol evaluation stops and Result keeps its previous value. Exceptions
			// thrown by functions, or a Pop on an empty stack, are not turned into error flags.
			m_bError = false;

			//loop through the postfix symbols
			foreach(Symbol symbol in m_postfix) {
				//if the symbol is a value/ variable or a previous result,
				//simply push it onto the stack
				if(symbol.m_type == PType.Value || symbol.m_type == PType.Variable || symbol.m_type == PType.Result) {
					//push the symbol on the stack
					evalStack.Push(symbol);
				} else if(symbol.m_type == PType.UnaryOperator) {
					//pop off the stack to evaluate
					leftOperand = (Symbol)evalStack.Pop();

					//evaluate the unary operator
					result = Evaluate(symbol,leftOperand);

					//is it an error
					if(result.m_type == PType.Error) {
						m_bError = true; //signal error
						m_sErrorDescription = result.m_name; //pass through the error message
						// Result is left as it was and the rest of the postfix is skipped.
						return; //get outta here
					}
					//push the result on the stack
					evalStack.Push(result);
				} else if(symbol.m_type == PType.Operator) {
					//pop off the stack twice
					rightOperand = (Symbol)evalStack.Pop();
					leftOperand = (Symbol)evalStack.Pop();
					//evaluate the postfix expression
					result = Evaluate(leftOperand, symbol, rightOperand);

					//is it an error
					if(result.m_type == PType.Error) {
						m_bError = true; //signal error
						m_sErrorDescription = result.m_name; //pass through the error message
						return; //get outta here
					}
					//push the result on the stack
					evalStack.Push(result);
				} else if(symbol.m_type == PType.Comma) {
					//do nothing
					evalStack.Push(symbol);
				} else if(symbol.m_type == PType.Function) {
					arguments.Clear();
					//pop off an argument
					leftOperand = (Symbol)evalStack.Pop();
					//is it a variable or value or a previous resutl?
					if (leftOperand.m_type == PType.Result || leftOperand.m_type == PType.Value || leftOperand.m_type == PType.Variable) {
						//evaluate the function
						result = EvaluateFunction(symbol.m_name,leftOperand);
						//is it an error
						if (result.m_type == PType.Error) {
							m_bError = true; //signal error
							m_sErrorDescription = result.m_name; //pass through the error message
							return; //get outta here
						}
						//push the result on the stack
						evalStack.Push(result);
					} else if (leftOperand.m_type == PType.Comma) {
						// Each comma marker sits just above the argument that followed it, so
						// popping pairs collects the arguments last-first. The loop stops at the
						// first argument, which is added after it.
						while (leftOperand.m_type == PType.Comma) {
							leftOperand = (Symbol)evalStack.Pop();
							arguments.Add(leftOperand);
							leftOperand= (Symbol)evalStack.Pop();
						}
						arguments.Add(leftOperand);
						result = EvaluateFunction(symbol.m_name,arguments.ToArray());
						//is it an error
						if (result.m_type == PType.Error) {
							m_bError = true; //signal error
							m_sErrorDescription = result.m_name; //pass through the error message
							return; //get outta here
						}
						//push the result on the stack
						evalStack.Push(result);
					} else {
						evalStack.Push(leftOperand);
						result = EvaluateFunction(symbol.m_name);
						//is it an error
						if (result.m_type == PType.Error) {
							m_bError = true; //signal error
							m_sErrorDescription = result.m_name; //pass through the error message
							return; //get outta here
						}
						//push the result on the stack
						evalStack.Push(result);

					}
				}
			}

			//there should only be one item left on the stack
			//it holds the evaluated result
			if (evalStack.Count == 1) {
				//get the result
				result = ((Symbol)evalStack.Pop());
				//set the class's result
				m_result = result.m_value;
			}
		}

		//used to get the precdence of an operator
		//the higher the number the, higher the
		//precendence the operator has.. the 
		//higher the precedence, the sooner it
		//will be operated upon.
		protected int Precedence(Symbol sym) {
			//check for unary
			if (sym.m_type == PType.UnaryOperator) return 4;
			//check for functions
			if (sym.m_type == PType.Function) return 5;
			//check for comma
			if(sym.m_type == PType.Comma) return 0;
			//check for brackets
			if(sym.m_type == PType.Bracket) return 7;
			//check for other operator
			if(sym.m_name == "^") return 4;
			// Comparisons rank below arithmetic, so "a+1>b" compares the sum. The comma ranks
			// lowest, so it pops everything back to the enclosing bracket.
			if(sym.m_name == "*" || sym.m_name == "/" || sym.m_name == "%") return 3;
			if(sym.m_name == "+" || sym.m_name == "-") return 2;
			// "=" tests equality and "#" inequality; all four comparisons give 1 or 0.
			if(sym.m_name == "<" || sym.m_name == ">" ||sym.m_name == "=" ||sym.m_name == "#") return 1;
			//unrecognized symbol
			return -1;
		}

		//this method will evaluate an infix expression
		//operator is a unary
		protected Symbol Evaluate(Symbol opr, Symbol sym1)
		{
			Symbol sym;
			sym.m_name = opr.m_name + sym1.m_name;
			sym.m_type = PType.Result;
			sym.m_value = 0;

			switch(opr.m_name) {					//what operator are we using?
				case "+": {
					sym.m_value = sym1.m_value;
					break;
				}
				case "-": {
					sym.m_value =  -1 * sym1.m_value;
					break;
				}
				default: {
					//throw an error
					sym.m_type = PType.Error;
					sym.m_name = "Undefine unary operator: " + opr.m_name + ".";
					break;
				}
			}
			//pass the result back
			return sym;
		}

		//this method will evaluate an infix expression
		//operator is not a unary
		protected Symbol Evaluate(Symbol sym1, Symbol opr, Symbol sym2) {
			Symbol sym;
			sym.m_name = sym1.m_name + opr.m_name + sym2.m_name;
			sym.m_type = PType.Result;
			sym.m_value = 0;

			switch(opr.m_name) {					//what operator are we using?
				case "^": {
					sym.m_value = Math.Pow(sym1.m_value, sym2.m_value);
					break;
				}
				case "/": {
					if(sym2.m_value != 0) {
						sym.m_value = sym1.m_value / sym2.m_value;
					} else {
						sym.m_name = "Divide by Zero.";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "*": {
					sym.m_value = sym1.m_value * sym2.m_value;
					break;
				}
				case "%": {
					// Only "/" checks for zero; a double % by zero gives NaN instead of an error.
					sym.m_value = sym1.m_value % sym2.m_value;
					break;
				}
				case "+": {
					sym.m_value = sym1.m_value + sym2.m_value;
					break;
				}
				case "-": {
					sym.m_value = sym1.m_value - sym2.m_value;
					break;
				}
				case "<": {
					sym.m_value = (sym1.m_value < sym2.m_value)?1:0;
					break;
				}
				case ">": {
					sym.m_value = (sym1.m_value > sym2.m_value)?1:0;
					break;
				}
				case "=": {
					sym.m_value = (sym1.m_value == sym2.m_value)?1:0;
					break;						  
				}
				case "#": {
					sym.m_value = (sym1.m_value != sym2.m_value)?1:0;
					break;						  
				}
				default: {
					//throw an error
					sym.m_type = PType.Error;
					sym.m_name = "Undefine operator: " + opr.m_name + ".";
					break;
				}
			}
			//pass the result back
			return sym;
		}

		//this method will evaluate a function
		//many functions have been defined, such as sin, cos, etc
		//to create yor own function, put in you own case and 
		//make your own logic
		protected Symbol EvaluateFunction(string name, params object[] args) {
			//create a return symbol
			Symbol sym;
			sym.m_name = "";
			sym.m_type = PType.Result;
			sym.m_value = 0;
			// Built-in names match without regard to case; the default delegate gets the name as
			// written.
			switch (name.ToLower()) {	//what function are they calling?
				// Arguments arrive in reverse order, so for iif(c, a, b) args[2] is the condition
				// c, args[1] is a and args[0] is b. Any non-zero condition picks a, zero picks b;
				// e.g. iif(3>2, 10, 20) gives 10.
				case "iif": {
					if(args.Length == 3)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + "," + ((Symbol)args[1]).m_value + "," + ((Symbol)args[2]).m_value + ")";
						if (((Symbol)args[2]).m_value != 0) {
							sym.m_value = ((Symbol)args[1]).m_value;
						} else {
							sym.m_value = ((Symbol)args[0]).m_value;
						}
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "tax": {
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						sym.m_value = employeeCycle.CalcMonthTax(taxTable, ((Symbol)args[0]).m_value);
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "due": {
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						// The cast truncates toward zero, so due(3.7) asks for 3.
						sym.m_value = employeeCycle.GetDueAmount((int)((Symbol)args[0]).m_value);
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "debtremain":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						sym.m_value = employeeCycle.Employee.GetDebtsRemain((long)((Symbol)args[0]).m_value);
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "debtscount":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						sym.m_value = employeeCycle.Employee.GetDebtsCount((int)((Symbol)args[0]).m_value);
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "remain":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[0]).m_value;
						CSubSb subSb = employeeCycle.Employee.SubSb;
						sym.m_value = CHumanKernelHelper.Instance().GetRemain(articleCode,subSb, null, null, docKind);
					}
					else
					{
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "mremain":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[0]).m_value;
						CSubSb subSb = employeeCycle.Employee.SubSb;
						string startDate = "";
						string endDate = employeeCycle.WageCycle.WageDoc.EndDate;
						sym.m_value = CHumanKernelHelper.Instance().GetRemain(articleCode, subSb, startDate, endDate, docKind);
					}
					else if(args.Length == 2)	{
						// With two arguments the call is mremain(code, day): args[1] is the
						// article code and args[0] the day, because arguments come back
						// last-first.
						sym.m_name = name + "(" + ((Symbol)args[1]).m_value + "," + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[1]).m_value;
						int day = (int)((Symbol)args[0]).m_value;
						if(day < 1 || day > 31)
							throw new Exception(sym.m_name+" Invalid parameter : " + day);
						CSubSb subSb = employeeCycle.Employee.SubSb;
						string startDate = "";
						string endDate = employeeCycle.WageCycle.WageDoc.EndDate;
						// The last two characters of the document end date are replaced by
						// StrZero(day, 2), so the balance is taken up to that day of the same
						// month. The range check above throws rather than returning an error
						// symbol, which aborts the whole evaluation.
						endDate = endDate.Substring(0,endDate.Length-2) + CalrenorString.StrZero(day,2);
						sym.m_value = CHumanKernelHelper.Instance().GetRemain(articleCode,subSb,startDate,endDate,docKind);
					}
					else
					{
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "accmremain":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[0]).m_value;
						string startDate = "";
						string endDate = employeeCycle.WageCycle.WageDoc.EndDate;
						sym.m_value = CHumanKernelHelper.Instance().GetRemain(articleCode, startDate, endDate, docKind);
					}
					else
					{
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "oldremain":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[0]).m_value;
						CSubSb subSb = employeeCycle.Employee.SubSb;
						string startDate = "";
						// The end date is the day before the document starts, giving the balance
						// brought forward into this period.
						string endDate = CalrenorDateTime.AddDay(employeeCycle.WageCycle.WageDoc.StartDate,-1);
						sym.m_value = CHumanKernelHelper.Instance().GetRemain(articleCode, subSb, startDate, endDate, docKind);
					}
					else
					{
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "debit":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[0]).m_value;
						CSubSb subSb = employeeCycle.Employee.SubSb;
						string startDate = "";
						// Both dates are passed empty here, while mdebit and mcredit pass the
						// document end date.
						string endDate = "";
						sym.m_value = CAccount.GetTurn(articleCode, subSb, startDate, endDate, EAccountTurnType.Debit);
					}
					else
					{
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "mdebit":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[0]).m_value;
						CSubSb subSb = employeeCycle.Employee.SubSb;
						string startDate = "";
						string endDate = employeeCycle.WageCycle.WageDoc.EndDate;
						sym.m_value = CAccount.GetTurn(articleCode, subSb, startDate, endDate, EAccountTurnType.Debit);
					}
					else
					{
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "credit":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[0]).m_value;
						CSubSb subSb = employeeCycle.Employee.SubSb;
						string startDate = "";
						string endDate = "";
						sym.m_value = CAccount.GetTurn(articleCode, subSb, startDate, endDate, EAccountTurnType.Credit);
					}
					else
					{
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "mcredit":
				{
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						long articleCode = (long)((Symbol)args[0]).m_value;
						CSubSb subSb = employeeCycle.Employee.SubSb;
						string startDate = "";
						string endDate = employeeCycle.WageCycle.WageDoc.EndDate;
						sym.m_value = CAccount.GetTurn(articleCode, subSb, startDate, endDate, EAccountTurnType.Credit);
					}
					else
					{
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "round": {
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						// Halves round away from zero: round(2.5) = 3 and round(-2.5) = -3.
						sym.m_value = Math.Round(((Symbol)args[0]).m_value, MidpointRounding.AwayFromZero);
					} else if(args.Length == 2) {
						// The call is round(x, digits): args[1] is the value and args[0] the digit
						// count. Math.Round throws if the digit count is outside 0 to 15.
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + "," + ((Symbol)args[1]).m_value + ")";
						sym.m_value = Math.Round(((Symbol)args[1]).m_value, (int)((Symbol)args[0]).m_value, MidpointRounding.AwayFromZero);
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";	
						sym.m_type = PType.Error;
					}
					break;
				}
				case "floor": {
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")" ;
						// Floor goes toward negative infinity: floor(-1.5) = -2.
						sym.m_value = Math.Floor(((Symbol)args[0]).m_value);
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "hour": {
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						sym.m_value = CEmployeeValues.MinuteToHour(((Symbol)args[0]).m_value);
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "abs": {
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")" ;
						sym.m_value = Math.Abs(((Symbol)args[0]).m_value);
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "pos": {
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						double val = ((Symbol)args[0]).m_value;
						// Negative values become 0: pos(-3) = 0, pos(4) = 4.
						sym.m_value = val > 0 ? val : 0;
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				case "row": {
					// Row references work only when built with a redemption or with tax formulas;
					// otherwise this throws and evaluation stops.
					if(redemption == null && taxFormulas == null)
						throw new CException("استفاده از تابع row مجاز نيست");
					if(args.Length == 1)	{
						sym.m_name = name + "(" + ((Symbol)args[0]).m_value + ")";
						sym.m_value = 0;
						// The redemption is checked first and the first item with that row number
						// wins; with no match the value stays 0.
						if(redemption != null) {
							foreach(CRedemptionItem item in redemption.Items) {
								if(item.RowNo == (int)((Symbol)args[0]).m_value) {
									sym.m_value = Convert.ToDouble(item.TempResult);
									break;
								}
							}
						} else if(this.taxFormulas != null) {
							foreach(ITaxFormula item in this.taxFormulas) {
								if(item.RowNo == (int)((Symbol)args[0]).m_value) {
									sym.m_value = item.TempResult;
									break;
								}
							}
						}
					} else {
						sym.m_name = "Invalid number of parameters in: "+ name + ".";
						sym.m_type = PType.Error;
					}
					break;
				}
				default: 
					if(m_defaultFunctionEvaluation != null) 
						sym = m_defaultFunctionEvaluation(name, args); 
					else {
						sym.m_name = "Function: "+ name + ", not found.";
						sym.m_type = PType.Error;
					}
					break;
			}
			return sym;
		}
	}
}
