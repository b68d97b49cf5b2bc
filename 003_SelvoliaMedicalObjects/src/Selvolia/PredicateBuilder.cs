using System;
using System.Linq.Expressions;

namespace Selvolia
{
    public static class PredicateBuilder
    {
        /// <summary>_left AndAlso _right as one lambda over _left's parameter, so it stays translatable by query providers.</summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> _left, Expression<Func<T, bool>> _right)
        {
            ParameterExpression parameter = _left.Parameters[0];
            Expression right = new ParameterReplacer(_right.Parameters[0], parameter).Visit(_right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(_left.Body, right), parameter);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterReplacer(ParameterExpression _from, ParameterExpression _to)
            {
                from = _from;
                to = _to;
            }

            protected override Expression VisitParameter(ParameterExpression _node)
            {
                return _node == from ? to : base.VisitParameter(_node);
            }
        }
    }
}
