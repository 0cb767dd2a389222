/*
 * Maps each row of a holiday CSV file to string properties through LINQtoCSV attributes:
 * FieldIndex fixes the column order, Name gives the header text, and CanBeNull = false marks
 * LocationId and FixedHoliday as required. Status and Message satisfy ICSVBase, so code typed to
 * that interface can record a per-row outcome.
 */
using LINQtoCSV;

namespace JALNETRA.Domain.CSVEntities
{
    public class CSVHoliday : ICSVBase
    {
        [CsvColumn(Name = "LocationId", FieldIndex = 1, CanBeNull = false)]
        public string LocationId { get; set; }

        [CsvColumn(Name = "Name", FieldIndex = 2, CharLength = 100)]
        public string Name { get; set; }

        [CsvColumn(Name = "Date (mm/dd/yyyy)", FieldIndex = 3)]
        public string Date { get; set; }

        [CsvColumn(Name = "National Holiday? (Y or N)", FieldIndex = 4, CharLength = 1)]
        public string FlCountry { get; set; }

        [CsvColumn(Name = "Fixed Holiday? (Y or N)", FieldIndex = 5, CharLength = 1, CanBeNull = false)]
        public string FixedHoliday { get; set; }

        [CsvColumn(Name = "Status", FieldIndex = 6)]
        public string Status { get; set; }

        [CsvColumn(Name = "Message", FieldIndex = 7)]
        public string Message { get; set; }
    }

    public interface ICSVBase
    {
        string Status { get; set; }
        string Message { get; set; }
    }
}
