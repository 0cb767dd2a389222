/*
 * Gives sorting and filtering by property names held in strings, by building LINQ expression trees
 * at run time, plus helpers for walking a tree of ids and for turning Entity Framework validation
 * failures into text. OrderBy builds its key selector with GetSortLambda. The three validation
 * helpers nest: the exception-level one calls the per-exception one, which calls the per-entity
 * one, and each adds its own lines around the inner result.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Serialization;
using System.Reflection;

namespace JALNETRA.Data
{ 
    public static class DataExtensions
    {
        
        /// <summary>
        /// A true sortDirection sorts ascending and false sorts descending. The list goes through
        /// AsQueryable so the typed expression tree can be used on an in-memory sequence.
        /// </summary>
        public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> list, string sortExpression, bool sortDirection)
        {
            try
            {
                return sortDirection ? list.AsQueryable().OrderBy(GetSortLambda<T>(sortExpression)) :
                                list.AsQueryable().OrderByDescending(GetSortLambda<T>(sortExpression));
            }
            catch (Exception ex)
            {
                // Any failure in building or applying the lambda, such as an unknown property
                // name, is wrapped with the sort expression and the type name, and the cause is
                // kept as the inner exception.
                throw new Exception("No property '" + sortExpression + "' in + " + typeof(T).Name + "'",ex);
            }
        }

        /// <summary>
        /// Builds a lambda such as p =&gt; p.Owner.Name from a dotted path such as "Owner.Name".
        /// Each segment is read as a property of the previous segment's type.
        /// </summary>
        public static Expression<Func<T, object>> GetSortLambda<T>(string propertyPath)
        {
            var parameterExpression = Expression.Parameter(typeof(T), "p");

            var properties = propertyPath.Split('.');
            Expression memberAccessExpression = parameterExpression;

            foreach (var property in properties)
            {
                // Expression.Property throws if a segment is not a property of the current type,
                // so a wrong path fails here.
                memberAccessExpression = Expression.Property(memberAccessExpression, property);
            }

            // A Func<T, object> body must have reference type. Value-type results such as int or
            // DateTime therefore get an explicit boxing Convert, while reference types are used as
            // they are.
            return memberAccessExpression.Type.IsValueType
                ? Expression.Lambda<Func<T, object>>(
                    Expression.Convert(memberAccessExpression, typeof(object)),
                    parameterExpression)
                : Expression.Lambda<Func<T, object>>(
                    memberAccessExpression,
                    parameterExpression);
        }

        /// <summary>
        /// Takes text such as "Status == Open". It splits on "==", trims both sides, and gives p
        /// =&gt; (object)(p.Status == "Open"). The text must contain "==", or reading strings[1]
        /// throws.
        /// </summary>
        public static Expression<Func<T, object>> GetConditionEqualLambda<T>(string conditionString) 
        {
            var strings = conditionString.Split(new[] {"=="}, StringSplitOptions.None);
            var trim = strings[0].Trim();
            var itemValue = strings[1].Trim();
            //參數
            var parameterExpression = Expression.Parameter(typeof(T), "p");
            PropertyInfo prop = typeof(T).GetProperty(trim);
            // The right-hand side is always a string constant, because itemValue is never parsed
            // to the property's type.
            return Expression.Lambda<Func<T,object>>(
                Expression.Convert(Expression.Equal(Expression.MakeMemberAccess(parameterExpression, prop),Expression.Constant(itemValue)), typeof(object)),
                parameterExpression);
        }

        /// <summary>
        /// Ids of every node below parentId, walking down with getChildIds, which gives the ids of
        /// one node's children. The node itself is not included.
        /// </summary>
        public static List<TKey> GetDescendantIds<TKey>(TKey parentId, Func<TKey, IEnumerable<TKey>> getChildIds)
        {
            // Works depth first, adding each child before that child's own subtree. If 1 has
            // children 2 and 3, and 2 has child 4, the result is [2, 4, 3].
            List<TKey> descendantIds = new List<TKey>();
            // The walk only ends if getChildIds never leads back to an id already on the current
            // path.
            foreach (var childId in getChildIds(parentId).ToList())
            {
                descendantIds.Add(childId);
                descendantIds.AddRange(GetDescendantIds(childId, getChildIds));
            }
            return descendantIds;
        }

        public static string DbEntityValidationExceptionToString(this DbEntityValidationException e)
        {
            var errorMessages = DbEntityValidationResultToString(e);
            // Puts the exception's own text first, then a "Validation errors:" heading, then the
            // per-entity text.
            return string.Format("{0}{1}Validation errors:{1}{2}", e, Environment.NewLine, errorMessages);
        }

        public static string DbEntityValidationResultToString(this DbEntityValidationException e)
        {
            // The seed is empty and each step adds a newline before the next entity's text, so the
            // result starts with a newline.
            var errorMessages = e.EntityValidationErrors
                .Select(dbEntityValidationResult => dbEntityValidationResult.DbValidationErrorsToString(dbEntityValidationResult.ValidationErrors))
                .Aggregate(string.Empty, (current, next) => string.Format("{0}{1}{2}", current, Environment.NewLine, next));
            return errorMessages;
        }

        public static string DbValidationErrorsToString(this DbEntityValidationResult dbEntityValidationResult,
            IEnumerable<DbValidationError> dbValidationErrors)
        {
            // The entity name comes from the tracked entry's runtime type, which can be a proxy
            // type.
            var entityName = string.Format("[{0}]", dbEntityValidationResult.Entry.Entity.GetType().Name);
            // Each error becomes a line "\t - [Property - Message]" under the bracketed entity
            // name.
            var validationErrors = dbValidationErrors
                .Select(error => string.Format("[{0} - {1}]", error.PropertyName, error.ErrorMessage))
                .Aggregate(string.Empty, (current, validationErrorMessage) => current + Environment.NewLine + "\t - " + validationErrorMessage);
            return string.Format("{0}{1}", entityName, validationErrors);
        }
    }
}
