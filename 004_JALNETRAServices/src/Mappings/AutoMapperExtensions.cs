/*
 * Fluent AutoMapper helpers. Ignore skips one destination member chosen by a selector.
 * IgnoreAllNonExisting skips every public instance destination property that has no public
 * instance property of the same name on the source. Both return the expression they were given, so
 * calls can be chained.
 */
using AutoMapper;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace JALNETRA.Services.Mappings
{
    public static class AutoMapperExtensions
    {
        public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination>(this IMappingExpression<TSource, TDestination> map, Expression<Func<TDestination, object>> selector)
        {
            map.ForMember(selector, config => config.Ignore());
            return map;
        }

        public static IMappingExpression<TSource, TDestination> IgnoreAllNonExisting<TSource, TDestination>(this IMappingExpression<TSource, TDestination> expression)
        {
            var flags = BindingFlags.Public | BindingFlags.Instance;
            var sourceType = typeof(TSource);
            var destinationProperties = typeof(TDestination).GetProperties(flags);

            foreach (var property in destinationProperties)
            {
                // Matching is by name only and is case-sensitive, and property types are not
                // compared.
                if (sourceType.GetProperty(property.Name, flags) == null)
                    expression.ForMember(property.Name, opt => opt.Ignore());
            }

            return expression;
        }
    }




}
