/*
 * Resolves the names the lexer reads to variables. It is seeded once with the accumulator variable
 * and the built-in constants, and each Latin and Greek spelling maps to the same value.
 */
using System;
using System.Collections.Generic;

namespace Calc.Core.Model
{
    public class VariableRepository
    {
        private readonly IDictionary<string, Variable> _variables;

        public VariableRepository(Calculator calculator)
        {
            _variables = new Dictionary<string, Variable>();
            AddSpecialVariables(calculator);
        }

        private void AddSpecialVariables(Calculator calculator)
        {
            // Each double below goes through Number's implicit double conversion, which also
            // stores a decimal copy that later arithmetic uses.
            var phi = (1 + Math.Sqrt(5)) / 2; // golden ratio
            
            Add(new AccumulatorVariable(calculator));
            Add(new Variable(Constants.ConstantNamePi, Math.PI));
            Add(new Variable(Constants.ConstantNameGreekPi, Math.PI));
            Add(new Variable(Constants.ConstantNameTau, Math.PI*2));
            Add(new Variable(Constants.ConstantNameGreekTau, Math.PI*2));
            Add(new Variable(Constants.ConstantNamePhi, phi));
            Add(new Variable(Constants.ConstantNameGreekPhi, phi));
            Add(new Variable(Constants.ConstantNameE, Math.E));
        }

        /// <summary>
        /// The lookup uses the dictionary's default string comparison, so it is case-sensitive:
        /// "PI" is rejected with the message "'PI' is not valid".
        /// </summary>
        public Variable Get(string name)
        {
            if (!_variables.ContainsKey(name))
                throw new InvalidSyntaxException(string.Format("'{0}' is not valid", name));

            return _variables[name];
        }

        private void Add(Variable value)
        {
            // Dictionary.Add throws on a repeated name, so each name can be registered only once.
            _variables.Add(value.Name, value);
        }
    }
}
