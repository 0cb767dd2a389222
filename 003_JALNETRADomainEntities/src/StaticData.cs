/*
 * Defines one named static data set with its purpose, DataSource and DbQuery strings, and holds
 * its values. A new set starts active with an empty value list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class StaticData
    {
        public StaticData()
        {
            this.Active = "Y";
        
            this.StaticDataValue = new List<StaticDataValue>();
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        /// <summary>
        /// DataSource and DbQuery are plain strings and have no constructor default, so both are
        /// null until assigned.
        /// </summary>
        public string DataSource { get; set; }
        public string DbQuery { get; set; }
    
        public virtual ICollection<StaticDataValue> StaticDataValue { get; set; }
    }
}
