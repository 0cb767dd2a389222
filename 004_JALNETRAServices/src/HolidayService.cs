/*
 * Exposes holidays as a WCF service: reads map repository Holiday entities to DTOHoliday through
 * AutoMapper, and writes map the other way and commit through the unit of work. A CSV path builds
 * Holiday rows from semicolon-separated text. CSVDownload produces the header-only template, and
 * CSVImport validates each uploaded row against locations, date format, Y/N flags and existing
 * holidays. On any failure CSVImport writes a result file with a Status and Message per row and
 * returns its generated name, which CSVDownloadError reads back from the same configured folder.
 * Each service call gets its own service instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

using AutoMapper;

using JALNETRA.Common;
using JALNETRA.Common.Log;
using JALNETRA.DataTransfer.Holiday;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.CSVEntities;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;

using LINQtoCSV;
using System.Diagnostics;

namespace JALNETRA.Services

{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]

    public class HolidayService : IHolidayService
    {
        /// <summary>
        /// Add, AddList, Delete and Edit change this repository and then call Save, which commits
        /// through _unitOfWork.
        /// </summary>
        private readonly IHolidayRepository _HolidayRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly LogManager _log = new LogManager();

        /// <summary>
        /// Lets callers supply the unit of work and repository; the parameterless constructor
        /// instead builds both itself.
        /// </summary>
        public HolidayService(IUnitOfWork unitOfWork, IHolidayRepository HolidayRepository)
        {
            _unitOfWork = unitOfWork;
            _HolidayRepository = HolidayRepository;
        }

        /// <summary>
        /// Used when the host creates the service without injection; one DatabaseFactory instance
        /// is passed to both UnitOfWork and HolidayRepository.
        /// </summary>
        public HolidayService()
        {
            IDatabaseFactory df = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(df);
            _HolidayRepository = new HolidayRepository(df);
        }

        public IEnumerable<DTOHoliday> GetAll()
        {
             return Mapper.Map<IEnumerable<DTOHoliday>>(_HolidayRepository.GetAll());
        }

        /// <summary>
        /// A null or empty term returns all holidays; otherwise a row matches when the term appears
        /// in the id, location name, holiday name, date text or either flag, so term "Y" matches
        /// any holiday whose FixedHoliday or FlCountry is "Y". An empty sortBy keeps repository
        /// order; any other value goes with sortDirection to the OrderBy extension.
        /// </summary>
        public IEnumerable<DTOHoliday> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var dtoHolidays =
                Mapper.Map<IEnumerable<DTOHoliday>>(
                    (string.IsNullOrEmpty(term) ?
                        _HolidayRepository.GetAll() :
                        _HolidayRepository.GetMany(x =>
                        x.Id.ToString().Contains(term)
                        || x.Location.Name.Contains(term)
                        || x.Name.Contains(term)
                        || x.Date.ToString().Contains(term)
                        || x.FlCountry.Contains(term)
                        || x.FixedHoliday.Contains(term)
                        )
                    ));
            
            if (sortBy != "")
                return dtoHolidays.OrderBy(sortBy, sortDirection);
            else
                return dtoHolidays;
        }

        public DTOHoliday Get(int id)
        {
            return Mapper.Map<DTOHoliday>(_HolidayRepository.GetById(id));
        }

        /// <summary>
        /// Maps the DTO to an entity, adds it and commits immediately, so each Add is persisted on
        /// its own.
        /// </summary>
        public void Add(DTOHoliday dtoHoliday)
        {
            Holiday holidayEntity = new Holiday();

            holidayEntity = Mapper.Map<Holiday>(dtoHoliday);
            _HolidayRepository.Add(holidayEntity);

            Save();
        }

        /// <summary>
        /// Maps the whole sequence, hands it to BulkAdd in one go, then commits once for all rows.
        /// </summary>
        public void AddList(IEnumerable<DTOHoliday> lstHolidays)
        {
            IEnumerable<Holiday> LstHoliday = Mapper.Map<IEnumerable<Holiday>>(lstHolidays);
            _HolidayRepository.BulkAdd(LstHoliday);

            Save();
        }

        /// <summary>
        /// Loads the entity by id first because the repository deletes by entity, then commits.
        /// </summary>
        public void Delete(int id)
        {
            Holiday holidayEntity = _HolidayRepository.GetById(id);
            _HolidayRepository.Delete(holidayEntity);
            Save();
        }

        /// <summary>
        /// Builds a fresh entity from the DTO rather than loading the stored one, so the DTO
        /// supplies every value passed to Update, Id included.
        /// </summary>
        public void Edit(DTOHoliday dtoHoliday)
        {
            Holiday holidayEntity = new Holiday();
            holidayEntity = Mapper.Map<Holiday>(dtoHoliday);
            _HolidayRepository.Update(holidayEntity);

            Save();
        }

        /// <summary>
        /// Commits pending repository changes through the unit of work; Add, AddList, Delete and
        /// Edit call it at their end.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }


        /// <summary>
        /// Download blank CSV file containing only column headers
        /// </summary>
        /// <returns>CSV text containing only the column header line</returns>

        public string CSVDownload()
        {

            string output = "";
            CsvContext cc = new CsvContext();
            // Writing an empty list with FirstLineHasColumnNames set yields just the header line,
            // using the same semicolon separator that CSVImport reads.
            CsvFileDescription csvFileDescription = new CsvFileDescription
            {

                SeparatorChar = ';',
                FirstLineHasColumnNames = true,
            };

            List<CSVHoliday> lst = new List<CSVHoliday>();

            MemoryStream ms = new MemoryStream();
            TextWriter datastream = new StreamWriter(ms);
            cc.Write(lst, datastream, csvFileDescription);
            // Flush pushes the StreamWriter's buffer into the MemoryStream, and the rewind lets
            // the reader start at the beginning; without either, the returned text would be empty
            // or partial.
            datastream.Flush();
            ms.Position = 0;

            // Disposing the reader also closes the underlying MemoryStream.
            using (StreamReader sr = new StreamReader(ms))
            {
                output = sr.ReadToEnd();
            }

            return output;
           

        }


        /// <param name="fileName">CSV file name to download</param>

        public byte[] CSVDownloadError(string fileName)
        {
            // Rejects any name with a directory part or a dot entry: for "..\x.csv"
            // Path.GetFileName returns "x.csv", which differs from the input, so only a bare file
            // name reaches the read.
            if (fileName != Path.GetFileName(fileName) || fileName == "." || fileName == "..")
            {
                throw new ArgumentException("Invalid file name.", "fileName");
            }

            // The configured folder is prepended by plain concatenation, the same way CSVImport
            // builds the path of the result file it names, so the setting needs its trailing
            // separator.
            return File.ReadAllBytes(ConfigSettings.ReadConfigValue("CSVImportErrorPath", "") + fileName);
        }

        /// <summary>
        /// The fileName array is read as the CSV content itself through a MemoryStream.
        /// </summary>
        public string CSVImport(byte[] fileName)
        {
            // Times the whole import for the closing log lines.
            Stopwatch watch = Stopwatch.StartNew();

            _log.LogInfo(GetType(), "-------------------------------------------------");
            _log.LogInfo(GetType(), "Start CSV file Import...");
            StreamReader myReader = new StreamReader(new MemoryStream(fileName));
            // Stays empty unless the outer catch runs, so an empty return means the rows raised no
            // errors.
            string fileErrorName = string.Empty;

            if (myReader != null)
            {
                CsvContext cc = new CsvContext();
                CsvFileDescription csvFileDescription = new CsvFileDescription
                {
                    SeparatorChar = ';',
                    FirstLineHasColumnNames = true,
                };
                // lstCSVHoliday collects every row, passing or failing, for the result file;
                // lstHoliday holds only entities that passed, for the bulk insert.
                List<CSVHoliday> lstCSVHoliday = new List<CSVHoliday>();
                List<Holiday> lstHoliday = new List<Holiday>();
                int errorCounter = 0;
                int rowCounter = 0;

                try
                {

                    // Rows come back as CSVHoliday objects mapped by header name; anything thrown
                    // while enumerating them, outside the per-row try, lands in the outer catch.
                    IEnumerable<CSVHoliday> csvHolidays = cc.Read<CSVHoliday>(myReader, csvFileDescription);

                    ////Parsing for each row in CSV file
                    string strErrorSeparator = " | ";
                    foreach (CSVHoliday csvHoliday in csvHolidays)
                    {
                        // Each row is validated on its own, and its problems are gathered into
                        // lstErrorsMessages so one row can report several at once.
                        try
                        {
                            List<String> lstErrorsMessages = new List<string>();

                            #region Validation

                            Holiday entityHoliday = new Holiday();
                            entityHoliday.Id = 0;
                            entityHoliday.Name = csvHoliday.Name;

                            //Validate if Location ID Exist
                            LocationService locationService = new LocationService();
                            // A null lookup result marks the location invalid; if Convert.ToInt32
                            // throws on the value, the inner catch records that exception's
                            // message instead of the collected list.
                            JALNETRA.DataTransfer.Location.DTOLocation location=locationService.Get(Convert.ToInt32(csvHoliday.LocationId));
                            if (location != null)
                            {
                                entityHoliday.LocationId = Convert.ToInt32(csvHoliday.LocationId);
                            }
                            else
                            {
                                lstErrorsMessages.Add("Invalid Location ID.");
                            }

                            DateTime fDate;
                            // Parsed with en-US rules: "02/28/2001" becomes 28 February 2001,
                            // while "28/02/2001" fails because 28 is not a month.
                            if (DateTime.TryParse(csvHoliday.Date, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out fDate))
                            {
                                entityHoliday.Date = fDate;
                            }
                            else
                            {
                                lstErrorsMessages.Add(string.Format("\"{0}\" is invalid Date Format. Correct format mm/dd/yyyy (US date format) ex: 02/28/2001.", csvHoliday.Date));
                            }


                            // The duplicate query runs only when location and date both passed,
                            // since it filters on the LocationId and Date just assigned.
                            if (!lstErrorsMessages.Any())
                            {
                                //Validate if exit Holiday in Database
                                if (_HolidayRepository.GetMany(x => x.LocationId == entityHoliday.LocationId && x.Date == entityHoliday.Date).Any())
                                {
                                    lstErrorsMessages.Add("Holiday existing for that location and date.");
                                }
         
                            }

                            // The flag checks are case-sensitive: "Y" and "N" pass, while "y" or
                            // "Yes" add an error.
                            if (csvHoliday.FixedHoliday == "Y" || csvHoliday.FixedHoliday == "N")
                            {
                                entityHoliday.FixedHoliday = csvHoliday.FixedHoliday;
                            }
                            else
                            {
                                lstErrorsMessages.Add(string.Format("Invalid letter \"{0}\". use Y or N to indicate if the holiday has a fixed date or not.", csvHoliday.FixedHoliday));
                            }

                            if (csvHoliday.FlCountry == "Y" || csvHoliday.FlCountry == "N")
                            {
                                entityHoliday.FlCountry = csvHoliday.FlCountry;
                            }
                            else
                            {
                                lstErrorsMessages.Add(string.Format("Invalid letter \"{0}\". use Y or N to indicate whether or not it is a national holiday.", csvHoliday.FlCountry));
                            }


                            // Joining with " | " puts every problem into one exception message,
                            // e.g. a bad location plus date "31/12/2001" gives "Invalid Location
                            // ID. | "31/12/2001" is invalid Date Format...", which becomes the
                            // row's Message.
                            if (lstErrorsMessages.Any()) throw new Exception(String.Join(strErrorSeparator, lstErrorsMessages.ToArray()));

                            #endregion

                            // Passing rows are marked OK so the result file lists them alongside
                            // the failures.
                            csvHoliday.Status = "OK";
                            lstCSVHoliday.Add(csvHoliday);
                            lstHoliday.Add(entityHoliday);
                            _log.LogDebug(GetType(), string.Format("CSV row {0} : OK", rowCounter));

                        }
                        catch (Exception ex)
                        {
                            errorCounter++;
                            _log.LogError(GetType(), string.Format("CSV row {0} : ERROR: {1}", rowCounter, ex));

                            //Writing off error for File Error
                            csvHoliday.Status = "ERROR";
                            csvHoliday.Message = ex.Message;
                            lstCSVHoliday.Add(csvHoliday);
                        }
                        // rowCounter is zero-based and counts data rows only, so the first data
                        // row logs as row 0.
                        rowCounter++;
                    }

                    // One failing row cancels the whole insert: throwing here skips BulkAdd and
                    // sends control to the outer catch, which writes the result file.
                    if (errorCounter > 0) throw new Exception("Exception: Validation Errors");

                    //Adding data
                    _HolidayRepository.BulkAdd(lstHoliday);

                }
                catch (Exception ex)
                {

                    _log.LogError(GetType(), string.Format("Error processing CSV file. Number of errors: {0}", errorCounter.ToString()));
                    _log.LogError(GetType(), ex);

                    // A fresh context writes lstCSVHoliday, with every row's Status and Message,
                    // to HolidayResult_<guid>.csv in the configured folder, creating the folder if
                    // it is missing; the Guid keeps names distinct between imports.
                    cc = new CsvContext();
                    fileErrorName = "HolidayResult_" + Guid.NewGuid().ToString() + ".csv";
                    string filePath = ConfigSettings.ReadConfigValue("CSVImportErrorPath", "");
                    // With no configured folder, nothing is written and only an error is logged.
                    if (filePath != string.Empty)
                    {
                        string csvFilePath = ConfigSettings.ReadConfigValue("CSVImportErrorPath", "") + fileErrorName;
                        if (!Directory.Exists(filePath))
                        {
                            Directory.CreateDirectory(filePath);
                        }
                        cc.Write(lstCSVHoliday, csvFilePath, csvFileDescription);
                    }
                    else
                    {
                        _log.LogError(GetType(), "\"CSVImportErrorPath\" is null in service config file");
                    }
                }
            }
            watch.Stop();
            var watchSpan = watch.Elapsed;

            _log.LogInfo(GetType(), "End CSV file Import...");
            _log.LogInfo(GetType(), string.Format("Total processing duration : {0}", watchSpan.ToString("c")));
            _log.LogInfo(GetType(), "-------------------------------------------------");

            // Releases the reader and the MemoryStream it wraps.
            myReader.Close();
            myReader.Dispose();
            return fileErrorName;

        }

    }


}
