// Stand-in for the EntityFramework.CodeFirstStoreFunctions package, which no registry here serves.
// Only FunctionsConvention<T>(defaultSchema) is called; it registers the store functions declared
// on the context's methods with [DbFunction], and the contexts declare none.
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Reflection;

namespace CodeFirstStoreFunctions
{
    public class FunctionsConvention<T> : IStoreModelConvention<EntityContainer> where T : DbContext
    {
        private readonly string _defaultSchema;

        public FunctionsConvention(string defaultSchema)
        {
            _defaultSchema = defaultSchema;
        }

        public void Apply(EntityContainer item, DbModel model)
        {
            var functions = typeof(T).GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.GetCustomAttributes(typeof(DbFunctionAttribute), false).Any());
            foreach (var method in functions)
            {
                // A declared store function would be added to model.StoreModel under _defaultSchema;
                // with none declared there is nothing to register.
                throw new System.NotSupportedException("Store function " + method.Name + " in schema " + _defaultSchema + " is not supported by this stand-in.");
            }
        }
    }
}
