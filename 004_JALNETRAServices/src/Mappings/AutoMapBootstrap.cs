/*
 * Registers the domain-to-DTO and DTO-to-domain mapping profiles in AutoMapper's static Mapper,
 * which the services' Mapper.Map calls read. Configure resets and initializes, and if that throws
 * it retries once after a pause. ConfigureWithDebug initializes without a reset and then logs
 * every type map that results.
 */
using AutoMapper;
using JALNETRA.Common.Log;
using System.Linq;
using System;
using System.Threading;

namespace JALNETRA.Services.Mappings
{
    public static class AutoMapBootstrap
    {

        private static LogManager _log = new LogManager();

        public static void Configure()
        {
            try
            {
                // Reset clears any earlier static configuration, so Configure can be called again
                // without stacking or conflicting registrations.
                Mapper.Reset();
                Mapper.Initialize(x =>
                {
                    x.AddProfile<DomainToDTOMappingProfile>();
                    x.AddProfile<DTOToDomainMappingProfile>();
                });
            }
            catch (Exception e)
            {
                // On failure both the message and the exception are logged, the thread blocks for
                // five seconds, and Initialize runs once more without Reset. An exception from
                // that second attempt is not caught here.
                _log.LogError(typeof(AutoMapBootstrap), "Forced initialize...");
                _log.LogError(typeof(AutoMapBootstrap), e);
                Thread.Sleep(5000);
                Mapper.Initialize(x =>
                {
                    x.AddProfile<DomainToDTOMappingProfile>();
                    x.AddProfile<DTOToDomainMappingProfile>();
                });
            }
        }        

        public static void ConfigureWithDebug()
        {
            
            _log.LogDebug(typeof(AutoMapBootstrap), "Start AutoMapper.Initialize for JALNETRA Services...");

            Mapper.Initialize(x =>
            {
                    x.AddProfile<DomainToDTOMappingProfile>();
                    x.AddProfile<DTOToDomainMappingProfile>();
            });

            // The maps are read after Initialize, so the log lists each source-to-destination pair
            // that the two profiles actually produced.
            var allMaps = Mapper.Configuration.GetAllTypeMaps();

            _log.LogDebug(typeof(AutoMapBootstrap), "Total Maps: " + allMaps.Count());
            _log.LogDebug(typeof(AutoMapBootstrap), "List of Maps: ");

            foreach (var map in allMaps)
            {
                _log.LogDebug(typeof(AutoMapBootstrap), string.Format("{0} <to> {1}", map.SourceType.FullName, map.DestinationType.FullName));
            }

            _log.LogDebug(typeof(AutoMapBootstrap), "Finish AutoMapper.Initialize for JALNETRA Services...");
        }
    }


}
