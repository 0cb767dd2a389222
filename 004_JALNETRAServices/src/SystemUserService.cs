/*
 * Serves system-user records over WCF, turning SystemUser entities read through repositories into
 * DTOSystemUser objects, either mapped by hand or with AutoMapper. Writes go through the
 * repositories and become permanent only when Save commits the shared unit of work. The Active
 * flag moves between 'R' set by Add, 'Y' set by UpdatePassword and 'N' set by Delete, and most
 * list queries filter on it. Add stores only the Md5Crypt form of a generated password and, after
 * committing, e-mails the plain password using an HTML template downloaded from a configured URL.
 * Edit replaces the user's profile set and, after committing, resets that user's preference
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JALNETRA.Common;
using JALNETRA.Common.Email;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.User;
using JALNETRA.Domain.Entities;
using System.ServiceModel.Activation;
using JALNETRA.Services.Mappings;
using JALNETRA.Common.Log;
using System.Net;


namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall creates a new service object, with its own unit of work and repositories, for every
    /// request, so no call sees another call's pending changes.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SystemUserService : ISystemUserService
    {
        /// <summary>
        /// Both constructors build the repositories from the same database factory as _unitOfWork,
        /// so that Save can commit changes made through any of them.
        /// </summary>
        private readonly ISystemUserRepository _SystemUserRepository;
        private readonly ISystemGroupRepository _SystemGroupRepository;
        private readonly ISystemProfileRepository _SystemProfileRepository;
        private readonly ICompanyRepository _CompanyRepository;
        private readonly IPrioritizationItemResourceRepository _PrioritizationItemResourceRepository;
        /// <summary>
        /// Only Edit uses this, after its commit, to reset the edited user's preference instance.
        /// </summary>
        private readonly IUserPreferenceService _UserPreferenceService;

        private readonly IUnitOfWork _unitOfWork;

        private readonly LogManager _log = new LogManager();
        
        #region Construtor

        /// <summary>
        /// The caller supplies the unit of work and the user repository.
        /// UnitOfWork.DatabaseFactoryOf recovers that unit of work's database factory, and the
        /// company, resource and profile repositories are built on it so they share the caller's
        /// factory.
        /// </summary>
        public SystemUserService(IUnitOfWork unitOfWork, ISystemUserRepository SystemUserRepository)
        {            
            _unitOfWork = unitOfWork;
            _SystemUserRepository = SystemUserRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._CompanyRepository = new CompanyRepository(databaseFactory);
            this._PrioritizationItemResourceRepository = new PrioritizationItemResourceRepository(databaseFactory);
            this._SystemProfileRepository = new SystemProfileRepository(databaseFactory);
            this._UserPreferenceService = new UserPreferenceService();
        }

        /// <summary>
        /// Builds one new DatabaseFactory and wires the unit of work and every repository to it, so
        /// a service created without arguments is complete on its own.
        /// </summary>
        public SystemUserService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();

            this._unitOfWork = new UnitOfWork(databaseFactory);
            this._SystemUserRepository = new SystemUserRepository(databaseFactory);
            this._SystemGroupRepository = new SystemGroupRepository(databaseFactory);
            this._CompanyRepository = new CompanyRepository(databaseFactory);
            this._PrioritizationItemResourceRepository = new PrioritizationItemResourceRepository(databaseFactory);
            this._UserPreferenceService = new UserPreferenceService();
            this._SystemProfileRepository = new SystemProfileRepository(databaseFactory);

        }

        #endregion

        #region SystemUser Methods

        /// <summary>
        /// Select is deferred, so the query runs only when the caller enumerates the result. Each
        /// user's Area_AreaId.Name and Company.Name are read during the projection, and
        /// ResourceTypeId is left at its default.
        /// </summary>
        public IEnumerable<DTOSystemUser> GetAll()
        {
            var dto = _SystemUserRepository.GetAll().Select(x =>
                                      new DTOSystemUser
                                      {
                                          Active = x.Active,
                                          AreaId = x.AreaId,
                                          Id = x.Id,
                                          CreatedAt = x.CreatedAt,
                                          CreatedBy = x.CreatedBy,
                                          DisabledAt = x.DisabledAt,
                                          DisabledBy = x.DisabledBy,                                          
                                          Email = x.Email,
                                          Extension = x.Extension,
                                          IsHeadOfArea = x.IsHeadOfArea,
                                          JobTitle = x.JobTitle,
                                          LastName = x.LastName,
                                          Name = x.Name,
                                          PwdExpiresOn = x.PwdExpiresOn,
                                          TaxId = x.TaxId,
                                          AreaName = x.Area_AreaId.Name,
                                          CompanyName = x.Company.Name,
                                          CostPerHour = x.CostPerHour
                                      });
            return dto;
        }

        /// <summary>
        /// An empty active means no status filter; otherwise only users whose Active equals it
        /// exactly are returned. An empty term skips text matching; otherwise the term must occur
        /// as a substring in at least one of nine text columns. Both branches use the same
        /// projection as GetAll.
        /// </summary>
        public IEnumerable<DTOSystemUser> GetByTerm(string term, string active, string sortBy, bool sortDirection)
        {
            // Example: term "" with active "Y" returns every active user. Term "ana" with active
            // "" returns users whose name, last name, job title, extension, area, company,
            // head-of-area flag, status or e-mail contains "ana", whatever their status.
            var objectList = string.IsNullOrEmpty(term)
                ? _SystemUserRepository.GetMany(x => string.IsNullOrEmpty(active) ||( !string.IsNullOrEmpty(active) && x.Active == active)).Select(x =>
                                      new DTOSystemUser
                                      {
                                          Active = x.Active,
                                          AreaId = x.AreaId,
                                          Id = x.Id,
                                          CreatedAt = x.CreatedAt,
                                          CreatedBy = x.CreatedBy,
                                          DisabledAt = x.DisabledAt,
                                          DisabledBy = x.DisabledBy,
                                          Email = x.Email,
                                          Extension = x.Extension,
                                          IsHeadOfArea = x.IsHeadOfArea,
                                          JobTitle = x.JobTitle,
                                          LastName = x.LastName,
                                          Name = x.Name,
                                          PwdExpiresOn = x.PwdExpiresOn,
                                          TaxId = x.TaxId,
                                          AreaName = x.Area_AreaId.Name,
                                          CompanyName = x.Company.Name,
                                          CostPerHour = x.CostPerHour
                                      })
                    : _SystemUserRepository.GetMany(
                                              x => (x.Name.Contains(term)
                                              || x.LastName.Contains(term)
                                              || x.JobTitle.Contains(term)
                                              || x.Extension.Contains(term)
                                              || x.Area_AreaId.Name.Contains(term)
                                              || x.Company.Name.Contains(term)
                                              || x.IsHeadOfArea.Contains(term)
                                              || x.Active.Contains(term)
                                              || x.Email.Contains(term)) && (string.IsNullOrEmpty(active) || (!string.IsNullOrEmpty(active) && x.Active == active))).Select(x =>
                                      new DTOSystemUser
                                      {
                                          Active = x.Active,
                                          AreaId = x.AreaId,
                                          Id = x.Id,
                                          CreatedAt = x.CreatedAt,
                                          CreatedBy = x.CreatedBy,
                                          DisabledAt = x.DisabledAt,
                                          DisabledBy = x.DisabledBy,
                                          Email = x.Email,
                                          Extension = x.Extension,
                                          IsHeadOfArea = x.IsHeadOfArea,
                                          JobTitle = x.JobTitle,
                                          LastName = x.LastName,
                                          Name = x.Name,
                                          PwdExpiresOn = x.PwdExpiresOn,
                                          TaxId = x.TaxId,
                                          AreaName = x.Area_AreaId.Name,
                                          CompanyName = x.Company.Name,
                                          CostPerHour = x.CostPerHour
                                      });
            // sortBy names the property to order by and is handed, with sortDirection, to the
            // OrderBy overload that takes a name and a flag; the default ordering below is then
            // skipped.
            if (!string.IsNullOrEmpty(sortBy))
            {
                return objectList.OrderBy(sortBy, sortDirection);
            }
            // Active strings sort descending, so 'Y' comes before 'R' and 'R' before 'N'; within
            // each status users are ordered by Name ascending.
            return objectList.OrderByDescending(x => x.Active).ThenBy(t => t.Name);
        }

        /// <summary>
        /// Returns null when no user has this id. Unlike the list methods, this also fills
        /// ResourceTypeId, using 0 when the entity has none.
        /// </summary>
        public DTOSystemUser Get(string id)
        {
            var systemUser = _SystemUserRepository.GetById(id);

            if (systemUser == null)
            {
                return null;
            }

            return new DTOSystemUser
                       {
                           Active = systemUser.Active,
                           AreaId = systemUser.AreaId,
                           Id = systemUser.Id,
                           CreatedAt = systemUser.CreatedAt,
                           CreatedBy = systemUser.CreatedBy,
                           DisabledAt = systemUser.DisabledAt,
                           DisabledBy = systemUser.DisabledBy,                           
                           Email = systemUser.Email,
                           Extension = systemUser.Extension,
                           IsHeadOfArea = systemUser.IsHeadOfArea,
                           JobTitle = systemUser.JobTitle,
                           LastName = systemUser.LastName,
                           Name = systemUser.Name,
                           PwdExpiresOn = systemUser.PwdExpiresOn,
                           TaxId = systemUser.TaxId,
                           AreaName = systemUser.Area_AreaId.Name,
                           CompanyName = systemUser.Company.Name,
                           ResourceTypeId = systemUser.ResourceTypeId ?? 0,
                           CostPerHour = systemUser.CostPerHour
                       };
        }

        /// <summary>
        /// The DTO's Active value is ignored and the new user always starts as 'R'; UpdatePassword
        /// later sets 'Y'. UserPasswordExpires must hold an integer number of days, because
        /// Convert.ToInt32 throws a FormatException on the "" fallback.
        /// </summary>
        public void Add(DTOSystemUser dtoSystemUser)
        {
            // pwdrandom keeps the plain password only for the e-mail; the entity receives its
            // Md5Crypt form.
            string pwdrandom = new GeneratePwd().GenerateRandom(ConfigSettings.ReadConfigValue("PwdPattern",""), true);
            var entity = new SystemUser
                             {
                                 Active = 'R'.ToString(),
                                 AreaId = dtoSystemUser.AreaId,
                                 Id = dtoSystemUser.Id,
                                 CreatedAt = dtoSystemUser.CreatedAt,
                                 CreatedBy = dtoSystemUser.CreatedBy,
                                 DisabledAt = dtoSystemUser.DisabledAt,
                                 DisabledBy = dtoSystemUser.DisabledBy,                                 
                                 Email = dtoSystemUser.Email,
                                 Extension = dtoSystemUser.Extension,
                                 IsHeadOfArea = dtoSystemUser.IsHeadOfArea,
                                 JobTitle = dtoSystemUser.JobTitle,
                                 LastName = dtoSystemUser.LastName,
                                 Name = dtoSystemUser.Name,
                                 Pwd = Md5Crypt.Encrypt(pwdrandom),
                                 PwdExpiresOn = DateTime.Now.AddDays(Convert.ToInt32(ConfigSettings.ReadConfigValue("UserPasswordExpires",""))),
                                 TaxId = dtoSystemUser.TaxId,
                                 ResourceTypeId = dtoSystemUser.ResourceTypeId,
                                 CostPerHour = dtoSystemUser.CostPerHour
                             };

            // SystemProfiles holds profile ids. Each one is loaded and attached so the
            // user-profile links are stored in the same commit as the user.
            foreach (var systemUserProfile in dtoSystemUser.SystemProfiles)
            {
                var systemProfile = _SystemProfileRepository.GetById(systemUserProfile);
                entity.SystemProfile_SystemProfileId.Add(systemProfile);
            }

            _SystemUserRepository.Add(entity);
            // The commit runs before the e-mail. If the commit throws, no mail is sent; if sending
            // fails afterwards, the user is already stored.
            Save();

            SendEmailForUser(entity, pwdrandom);
        }

        /// <summary>
        /// Soft delete: the row stays, with Active set to 'N' and the acting login and time
        /// recorded, so a search with active "N" still finds it.
        /// </summary>
        public void Delete(string id, string systemUserLogin)
        {
            var systemUser = _SystemUserRepository.GetById(id);

            systemUser.Active = 'N'.ToString();
            systemUser.DisabledBy = systemUserLogin;
            systemUser.DisabledAt = DateTime.Now;

            _SystemUserRepository.Update(systemUser);
            Save();
        }

        /// <summary>
        /// The user is looked up by OldId and entity.Id is never assigned, so Edit does not change
        /// a user's id. Pwd and PwdExpiresOn are not touched, while Active is taken from the DTO as
        /// given.
        /// </summary>
        public void Edit(DTOSystemUser dtoSystemUser)
        {
            var entity = _SystemUserRepository.GetById(dtoSystemUser.OldId);

            entity.Active = dtoSystemUser.Active;
            entity.AreaId = dtoSystemUser.AreaId;            
            entity.CreatedAt = dtoSystemUser.CreatedAt;
            entity.CreatedBy = dtoSystemUser.CreatedBy;
            entity.DisabledAt = dtoSystemUser.DisabledAt;
            entity.DisabledBy = dtoSystemUser.DisabledBy;            
            entity.Email = dtoSystemUser.Email;
            entity.Extension = dtoSystemUser.Extension;
            entity.IsHeadOfArea = dtoSystemUser.IsHeadOfArea;
            entity.JobTitle = dtoSystemUser.JobTitle;
            entity.LastName = dtoSystemUser.LastName;
            entity.Name = dtoSystemUser.Name;            
            entity.TaxId = dtoSystemUser.TaxId;
            entity.ResourceTypeId = dtoSystemUser.ResourceTypeId;
            entity.CostPerHour = dtoSystemUser.CostPerHour;

            // Clearing before re-adding makes the DTO's list the complete new profile set; an
            // empty list removes every profile from the user.
            entity.SystemProfile_SystemProfileId.Clear();
            foreach (var systemUserProfile in dtoSystemUser.SystemProfiles)
            {
                var systemProfile = _SystemProfileRepository.GetById(systemUserProfile);
                entity.SystemProfile_SystemProfileId.Add(systemProfile);
            }

            _SystemUserRepository.Update(entity);

            Save();

            // Runs only after a successful commit, and is keyed by the user's TaxId and Id.
            _UserPreferenceService.ResetPreferenceInstance(entity.TaxId, entity.Id);
        }

        /// <summary>
        /// Stores the Md5Crypt form of the new password, activates the user (this is how an 'R'
        /// user becomes 'Y') and restarts the expiry window. Example: with UserPasswordExpires
        /// "90", PwdExpiresOn becomes now plus 90 days.
        /// </summary>
        public void UpdatePassword(string id, string pwd)
        {
            var entity = _SystemUserRepository.GetById(id);
            entity.Pwd = Md5Crypt.Encrypt(pwd);
            entity.Active = 'Y'.ToString();
            entity.PwdExpiresOn = DateTime.Now.AddDays(Convert.ToInt32(ConfigSettings.ReadConfigValue("UserPasswordExpires", "")));
            _SystemUserRepository.Update(entity);
            Save();
        }

        /// <summary>
        /// Matches the e-mail exactly. If several users share it, the first one the repository
        /// returns is used, and null is returned when none match. Mapping is done by AutoMapper,
        /// not by the hand-written projection.
        /// </summary>
        public DTOSystemUser GetByEmail(string s)
        {
            var systemUser = _SystemUserRepository.GetMany(g => g.Email == s).FirstOrDefault();

            if (systemUser == null)
            {
                return null;
            }

            return AutoMapper.Mapper.Map<DTOSystemUser>(systemUser);
        }

        /// <summary>
        /// Each active user is mapped into a List, so the query is fully run inside this call
        /// rather than when the caller enumerates the result.
        /// </summary>
        public IEnumerable<DTOSystemUser> GetAllActiveUsers()
        {
            var active = 'Y'.ToString();
            var systemUsers = _SystemUserRepository.GetMany(g => g.Active == active);
            var userList = new List<DTOSystemUser>();
            foreach (var systemUser in systemUsers)
            {
                userList.Add(AutoMapper.Mapper.Map<DTOSystemUser>(systemUser));
            }

            return userList;
        }

        /// <summary>
        /// Finds users who are active and appear as resources of type 1 or 2 on items of a
        /// prioritization whose meeting status is OFFICIAL.
        /// </summary>
        public IEnumerable<DTOSystemUser> GetAllActiveResourceUsers()
        {
            var activeUsers = 'Y'.ToString();

            // Distinct().ToList() turns the resource ids into an in-memory list, with each id
            // once, that the user query below tests with Contains.
            var repositoryResources = _PrioritizationItemResourceRepository
                                        .GetMany(p => (p.ResourceTypeId == 1 || p.ResourceTypeId == 2) && p.PrioritizationItem.Prioritization_PrioritizationId.MeetingStatusId == (int)Domain.Enums.MeetingStatus.OFFICIAL)
                                        .Select(r => r.ResourceId).Distinct().ToList();

            var systemUsers = _SystemUserRepository.GetMany(p => repositoryResources.Contains(p.Id) && p.Active == activeUsers);
            var userList = new List<DTOSystemUser>();
            foreach (var systemUser in systemUsers)
            {
                userList.Add(AutoMapper.Mapper.Map<DTOSystemUser>(systemUser));
            }

            return userList;
        }
        #endregion


        /// <summary>
        /// Commits every pending change made through any repository that shares this unit of work's
        /// database factory; nothing is persisted until it is called.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Returns active profiles, optionally narrowed to those whose Name or Purpose contains
        /// term. IsProfileForSystemUser is true when the profile's user list contains systemUserId.
        /// Every returned profile is 'Y', so the Active ordering leaves the list effectively in
        /// Name order.
        /// </summary>
        public IEnumerable<DTOSystemUserProfile> GetAllSystemUserProfilesBy(string systemUserId, string term)
        {
            var active = 'Y'.ToString();

            var listSystemUserProfile = (from systemUserProfile in _SystemProfileRepository.GetMany(x => (string.IsNullOrEmpty(term) || (!string.IsNullOrEmpty(term) && (x.Name.Contains(term) || x.Purpose.Contains(term)))) && x.Active == active)
                                         select new DTOSystemUserProfile
                                         {
                                             Active = systemUserProfile.Active,
                                             Id = systemUserProfile.Id,
                                             Name = systemUserProfile.Name,
                                             Purpose = systemUserProfile.Purpose,
                                             IsProfileForSystemUser = systemUserProfile.SystemUser_SystemUserId.Any(s => s.Id == systemUserId)
                                         });
            return listSystemUserProfile.OrderByDescending(a => a.Active).ThenBy(n => n.Name);

        }

        /// <summary>
        /// Returns the users that are active ('Y') and have exactly this ResourceTypeId, each
        /// mapped with AutoMapper into a list.
        /// </summary>
        public IEnumerable<DTOSystemUser> GetAllActiveUsersByResourceType(int resourceTypeId)
        {
            var active = 'Y'.ToString();
            var systemUsers = _SystemUserRepository.GetMany(p => p.ResourceTypeId == resourceTypeId && p.Active == active);
            var userList = new List<DTOSystemUser>();
            foreach (var systemUser in systemUsers)
            {
                userList.Add(AutoMapper.Mapper.Map<DTOSystemUser>(systemUser));
            }

            return userList;
        }

        #region Private
        /// <summary>
        /// Builds the new-password e-mail for a user who was just created. The company name comes
        /// from the company whose id equals the user's TaxId, and the HTML body is a template whose
        /// placeholders are replaced before the e-mail is sent.
        /// </summary>
        private void SendEmailForUser(SystemUser entity, string pwdrandom)
        {
            var company = _CompanyRepository.GetById(entity.TaxId);
            // A set environment name is prefixed with a space. Example: "QA" gives the subject
            // "JALNETRA QA - New Password"; an empty value gives "JALNETRA - New Password".
            var environmentName = !string.IsNullOrEmpty(ConfigSettings.ReadConfigValue("epmsapp-environment-name", "")) ? " " + ConfigSettings.ReadConfigValue("epmsapp-environment-name", "") : "";
            var epmsappUrl = ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", "");
            var subject = string.Format("JALNETRA{0} - New Password", environmentName);
            var emailto = entity.Email;
            string strMensage = String.Empty;
            using (WebClient client = new WebClient())
            {
                // The template is fetched synchronously on every call. A download failure throws
                // here, after Add has already committed the user.
                strMensage = client.DownloadString(ConfigSettings.ReadConfigValue("urlTemplateEmail", ""));
            }

            // Each Replace changes every occurrence of its placeholder; a placeholder missing from
            // the template is left out silently.
            strMensage = strMensage.Replace("[HEADER]", string.Format("JALNETRA{0} - New Password", environmentName));
            strMensage = strMensage.Replace("[EMAIL_MENSAGEM_1]", string.Format("Hi {0}, {1}. <br> Company: {2}. <br> Login: {3}<br>.", entity.LastName, entity.Name, company.Name, entity.Id));
            strMensage = strMensage.Replace("[EMAIL_MENSAGEM_2]", string.Format("Your password has been generated by system, your password is: {0}", pwdrandom));
            strMensage = strMensage.Replace("[JALNETRA_ENVIRONMENT_URL]", string.Format("{0}", epmsappUrl));
           Mail.SendMail(emailto, subject, strMensage);
        }

        #endregion
    }




}
