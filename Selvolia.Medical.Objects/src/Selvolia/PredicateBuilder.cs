using System;
using System.Linq.Expressions;

namespace Selvolia
{
    /// <summary>Joins two predicate lambdas with AndAlso, as Amc.GetAmcs does to narrow its where clauses.</summary>
    public static class PredicateBuilder
    {
        #region Methods

        /// <summary>_left AndAlso _right as one lambda over _left's parameter, so it stays translatable by query providers.</summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> _left, Expression<Func<T, bool>> _right)
        {
            ParameterExpression parameter = _left.Parameters[0];
            Expression right = new ParameterReplacer(_right.Parameters[0], parameter).Visit(_right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(_left.Body, right), parameter);
        }

        #endregion

        #region Helpers

        /// <summary>Puts one lambda parameter in place of another in an expression tree, for And.</summary>
        private class ParameterReplacer : ExpressionVisitor
        {
            #region Fields

            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            #endregion

            #region Constructors

            public ParameterReplacer(ParameterExpression _from, ParameterExpression _to)
            {
                from = _from;
                to = _to;
            }

            #endregion

            #region Methods

            protected override Expression VisitParameter(ParameterExpression _node)
            {
                return _node == from ? to : base.VisitParameter(_node);
            }

            #endregion
        }

        #endregion
    }
}
