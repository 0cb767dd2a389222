/*
 * Integration tests that open service channels through the shared host fixture and check the
 * results against rows read straight from the database and against mails found in the SMTP pickup
 * folder. The services covered are users, sign-in, groups, profiles, permissions, preferences,
 * saved filters, step trees, stored mails and files. Each test first seeds its own company, area,
 * system and instance under a random tag, and most names and searches carry that tag so rows from
 * other tests are filtered out. Groups, profiles and users are created through the services, and
 * their ids are found again by searching for their unique names. Plain reference rows go in by raw
 * SQL, and their ids come from the table's largest id.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using JALNETRA.DataTransfer.SystemGroup;
using JALNETRA.DataTransfer.SystemMail;
using JALNETRA.DataTransfer.SystemProfile;
using JALNETRA.DataTransfer.SystemUserProjectStepTree;
using JALNETRA.DataTransfer.User;
using JALNETRA.Domain.Enums;
using JALNETRA.Services;
using Xunit;
using Pivot = JALNETRA.DataTransfer.SystemUserPivotFilter;
using Screen = JALNETRA.DataTransfer.SystemUserScreenFilter;

namespace JALNETRA.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another and share one HostFixture instance, so
    /// the max(id) reads in Insert do not meet rows written by another test of this collection.
    /// </summary>
    [Collection("host")]
    public class UserTests
    {
        /// <summary>
        /// Owns the running services and the database; the tests only open channels and run SQL or
        /// scalar queries through it.
        /// </summary>
        readonly HostFixture _host;
        // Company, area, system and instance of one test, all named after its tag.
        string _tag, _taxId;
        int _areaId, _systemId, _instanceId;

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each test and gives it a
        /// fresh tag and fresh seed rows.
        /// </summary>
        public UserTests(HostFixture host)
        {
            _host = host;
            // "j8" plus the first 8 hex digits of a new GUID, e.g. "j83f2a91c0", 10 characters
            // that prefix every name this test creates.
            _tag = "j8" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The tax id is the tag, so the company row inserted next is the one the services find
            // when a test passes _taxId.
            _taxId = _tag;
            // The company is keyed by its tax id, so no id is read back; its name, tag + " Ltd",
            // is what user lookups and the new-password mail report.
            _host.Execute("jalnetra.db", "insert into company (taxId, name, active, createdBy, createdAt) values ('" + _tag + "', '" + _tag + " Ltd', 'Y', 'jobs8', '2024-01-01 00:00:00')");
            _areaId = Insert("area", "insert into area (name, description, active, createdBy, createdAt, averageCostPerHour) values ('" + _tag + " Area', 'area', 'Y', 'jobs8', '2024-01-01 00:00:00', 10)");
            _systemId = Insert("jalnetraSystem", "insert into jalnetraSystem (name, active, displayOrder) values ('" + _tag + " System', 'Y', 1)");
            _instanceId = NewInstance(_tag + " Instance");
        }

        /// <summary>
        /// Runs the statement and returns the largest id in the given table, which is the new row
        /// only when nothing else inserted into that table in between. The caller must name the
        /// same table the SQL writes to.
        /// </summary>
        int Insert(string table, string sql)
        {
            _host.Execute("jalnetra.db", sql);
            return Convert.ToInt32(_host.Scalar("select max(id) from " + table));
        }

        int NewInstance(string name)
        {
            // Instances are read back through Insert, so callers get the new id to use in groups
            // and prioritizations.
            return Insert("instance", "insert into instance (name, purpose, ownerId, active, createdBy, createdAt) values ('" + name + "', 'test', 'jobs8', 'Y', 'jobs8', '2024-01-01 00:00:00')");
        }

        /// <summary>
        /// Adds through the group service, which hands back no id, then finds the group by name.
        /// Single throws when zero or several groups carry exactly that name, so the tag in the
        /// name is what keeps it unique. A null parentId makes a root group.
        /// </summary>
        int NewGroup(string name, int? parentId, int instanceId)
        {
            var groups = _host.Channel<ISystemGroupService>("SystemGroupService");
            groups.Add(new DTOSystemGroup { Name = name, ParentId = parentId, AreaId = _areaId, JalnetraSystemId = _systemId, InstanceId = instanceId, Purpose = name + " purpose", Active = "Y", CreatedBy = "jobs8", CreatedAt = DateTime.Now });
            return groups.GetByTerm(name, "", false).Single(x => x.Name == name).Id;
        }

        int NewProfile(string name, params int[] groups)
        {
            // With no group ids the profile is saved with an empty group list, as the spare
            // profile is.
            var profiles = _host.Channel<ISystemProfileService>("SystemProfileService");
            profiles.Add(new DTOSystemProfile { Name = name, Purpose = name + " purpose", Active = "Y", CreatedBy = "jobs8", CreatedAt = DateTime.Now, SystemGroups = groups });
            return profiles.GetByTerm(name, "", false).Single(x => x.Name == name).Id;
        }

        DTOSystemUser User(string id, params int[] profiles)
        {
            // Builds the DTO without saving it. The e-mail is id + "@example.com", the address
            // MailsTo searches for, and the last name "Lee " + id is the one the reset mail
            // greets.
            return new DTOSystemUser { Id = id, OldId = id, TaxId = _taxId, AreaId = _areaId, Name = "Ann", LastName = "Lee " + id, Email = id + "@example.com", Extension = "100", JobTitle = "Analyst", IsHeadOfArea = "N", CreatedBy = "jobs8", CreatedAt = DateTime.Now, Active = "Y", SystemProfiles = profiles, CostPerHour = 12.5m };
        }

        /// <summary>A user in a group of this test's instance, added by the service (which mails a password).</summary>
        string NewUser(string id)
        {
            // Each user gets a group and profile of its own, so two users never share a profile.
            // That is why the profile list shows one profile linked and the other not.
            int group = NewGroup(id + " group", null, _instanceId);
            // Added through the service rather than SQL because the service generates the
            // password, stores its hash and mails the plain text.
            _host.Channel<ISystemUserService>("SystemUserService").Add(User(id, NewProfile(id + " profile", group)));
            return id;
        }

        static string PickupFolder
        {
            // Needs the test configuration to declare an SMTP section with a specified pickup
            // directory; the mails sent during the tests are written there as .eml files.
            get { return ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).SpecifiedPickupDirectory.PickupDirectoryLocation; }
        }

        /// <summary>The decoded mails in the pickup folder addressed to a recipient, oldest first.</summary>
        static List<string> MailsTo(string address)
        {
            // Reads every .eml in the folder on each call, so mails from earlier tests are still
            // present; the tag inside each address keeps them apart. Files are ordered by last
            // write time, so Last() is the newest. The address is matched anywhere in the decoded
            // text, headers or body.
            return Directory.GetFiles(PickupFolder, "*.eml").Select(f => new FileInfo(f)).OrderBy(f => f.LastWriteTimeUtc)
                .Select(f => Decode(File.ReadAllText(f.FullName))).Where(m => m.Contains(address)).ToList();
        }

        /// <summary>Headers as they are, the body decoded from base64 or quoted-printable.</summary>
        static string Decode(string eml)
        {
            // Headers end at the first blank line, tried with CRLF first and bare LF second; if
            // neither is found, split stays -1 and Substring throws.
            int split = eml.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (split < 0) split = eml.IndexOf("\n\n", StringComparison.Ordinal);
            // The body keeps the separator, and Trim removes it together with the trailing line
            // break before decoding.
            string headers = eml.Substring(0, split), body = eml.Substring(split).Trim();
            // The whole header block is searched for the encoding word, and base64 is tested
            // before quoted-printable; a body with neither word is kept as it is.
            if (headers.IndexOf("base64", StringComparison.OrdinalIgnoreCase) >= 0)
                body = Encoding.UTF8.GetString(Convert.FromBase64String(body));
            else if (headers.IndexOf("quoted-printable", StringComparison.OrdinalIgnoreCase) >= 0)
                body = Regex.Replace(Regex.Replace(body, "=\r?\n", ""), "=([0-9A-F]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString());
            // Rejoined with one blank line, so callers can match header lines such as "Subject:"
            // and body text in the same string.
            return headers + "\n\n" + body;
        }

        string StoredPwd(string id)
        {
            // Reads the hash straight from the table, because the service never returns it.
            return (string)_host.Scalar("select pwd from systemUser where id = '" + id + "'");
        }

        static string PasswordIn(string mail)
        {
            // Captures a password of four lowercase letters, four digits and four uppercase
            // letters, e.g. "abcd-1234-WXYZ"; without a match Groups[1].Value is the empty string.
            return Regex.Match(mail, "your password is: ([a-z]{4}-[0-9]{4}-[A-Z]{4})").Groups[1].Value;
        }

        [Fact]
        public void Users_are_added_with_a_mailed_password_searched_edited_and_disabled()
        {
            // Covers the whole user life cycle: add with a mailed password, read, search,
            // activation by a password change, edit of profiles and fields, and soft delete.
            var users = _host.Channel<ISystemUserService>("SystemUserService");
            string ann = NewUser(_tag + "ann"), bob = NewUser(_tag + "bob");

            // Single proves the Add sent exactly one mail to the new address.
            var mail = MailsTo(ann + "@example.com").Single();
            // "." does not match a newline, so only the subject line is tested.
            Assert.Contains("(local) - New Password", Regex.Match(mail, "Subject: .*").Value);
            Assert.Contains("Company: " + _tag + " Ltd", mail);
            Assert.Contains("Login: " + ann, mail);
            var stored = users.Get(ann);
            // The service stores the lowercase hex MD5 of the plain password it mailed.
            Assert.Equal(Md5(PasswordIn(mail)), StoredPwd(ann));
            // The stored hash is never handed out.
            Assert.Null(stored.Pwd);
            Assert.Null(users.GetByEmail(ann + "@example.com").Pwd);
            // A user added by the service starts with Active "R"; the password change below turns
            // it into "Y".
            Assert.Equal("R", stored.Active);
            Assert.Equal(_tag + " Area", stored.AreaName);
            Assert.Equal(_tag + " Ltd", stored.CompanyName);
            // About 90 days ahead; the one-day margin on each side absorbs the time between the
            // service setting it and this check.
            Assert.InRange(stored.PwdExpiresOn, DateTime.Now.AddDays(89), DateTime.Now.AddDays(91));

            Assert.Equal(bob, users.GetByEmail(bob + "@example.com").Id);
            // A null active filter lists both users; the "Y" filter on the next line finds
            // neither, because both are still "R".
            Assert.Equal(new[] { ann, bob }, users.GetByTerm(_tag, null, "", false).Select(x => x.Id).OrderBy(x => x));
            Assert.Empty(users.GetByTerm(_tag, "Y", "", false));
            // Lists the profiles matching the tag and flags the ones linked to the given user; the
            // other user's profile is listed but unlinked.
            var profiles = users.GetAllSystemUserProfilesBy(ann, _tag).ToList();
            Assert.True(profiles.Single(x => x.Name == ann + " profile").IsProfileForSystemUser);
            Assert.False(profiles.Single(x => x.Name == bob + " profile").IsProfileForSystemUser);

            users.UpdatePassword(ann, "secret");
            Assert.Equal("Y", users.Get(ann).Active);
            Assert.Equal(Md5("secret"), StoredPwd(ann));
            Assert.Contains(users.GetAllActiveUsers(), x => x.Id == ann);
            // The second user never changed the password, so it is still "R" and not counted as
            // active.
            Assert.DoesNotContain(users.GetAllActiveUsers(), x => x.Id == bob);

            // The edit passes every listed profile id, the other user's profile included, so
            // afterwards all of them are linked to the first user.
            var edit = User(ann, profiles.Select(x => x.Id).ToArray());
            edit.JobTitle = "Manager";
            edit.ResourceTypeId = 2;
            users.Edit(edit);
            Assert.Equal("Manager", users.Get(ann).JobTitle);
            Assert.Equal(2, users.GetAllActiveUsersByResourceType(2).Single(x => x.Id == ann).ResourceTypeId);
            Assert.True(users.GetAllSystemUserProfilesBy(ann, _tag).All(x => x.IsProfileForSystemUser));

            // Delete is soft: the row stays, Active becomes "N" and DisabledBy records the second
            // argument.
            users.Delete(bob, "remover");
            Assert.Equal("N", users.Get(bob).Active);
            Assert.Equal("remover", users.Get(bob).DisabledBy);

            // An unknown id or e-mail is answered with nothing.
            Assert.Null(users.Get(_tag + "nobody"));
            Assert.Null(users.GetByEmail(_tag + "nobody@example.com"));
        }

        [Fact]
        public void Resource_users_are_the_active_users_named_on_an_official_prioritization()
        {
            // Both users are activated first, so only the prioritization rows decide which of them
            // count as resources.
            var users = _host.Channel<ISystemUserService>("SystemUserService");
            string ann = NewUser(_tag + "ann"), bob = NewUser(_tag + "bob");
            users.UpdatePassword(ann, "secret");
            users.UpdatePassword(bob, "secret");
            // The row with meeting status 4 is bound to official and the one with status 1 to
            // draft; everything else about the two rows is the same.
            int official = Insert("prioritization", "insert into prioritization (areaId, instanceId, meetingStatusId, scope, meetingDate, location, createdBy, createdAt) values (" + _areaId + ", " + _instanceId + ", 4, 'scope', '2024-01-01 00:00:00', 'room', 'jobs8', '2024-01-01 00:00:00')");
            int draft = Insert("prioritization", "insert into prioritization (areaId, instanceId, meetingStatusId, scope, meetingDate, location, createdBy, createdAt) values (" + _areaId + ", " + _instanceId + ", 1, 'scope', '2024-01-01 00:00:00', 'room', 'jobs8', '2024-01-01 00:00:00')");
            // Each pair links a prioritization to one user: one item per prioritization and one
            // resource row naming the user's id in resourceId.
            foreach (var item in new[] { Tuple.Create(official, ann), Tuple.Create(draft, bob) })
            {
                int itemId = Insert("prioritizationItem", "insert into prioritizationItem (prioritizationId, projectCriticityId, projectDifficultyId, projectStatusId, projectTypeId, description, perpetual, areaPriority, estimatedLossAmount, createdBy, createdAt) values (" + item.Item1 + ", 1, 1, 1, 1, 'item', 'N', 1, 0, 'jobs8', '2024-01-01 00:00:00')");
                _host.Execute("jalnetra.db", "insert into prioritizationItemResource (prioritizationItemId, resourceTypeId, resourceId, isInChargeOfProject, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost, currencyId) values (" + itemId + ", 1, '" + item.Item2 + "', 'N', 1, 1, 8, 100, 1)");
            }

            // Only the user named on the status-4 prioritization comes back; the other is active
            // too but named only on the status-1 one.
            var resources = users.GetAllActiveResourceUsers().Select(x => x.Id).ToList();
            Assert.Contains(ann, resources);
            Assert.DoesNotContain(bob, resources);
        }

        /// <summary>
        /// UTF-8 bytes, MD5, then two lowercase hex digits per byte, giving 32 characters; this
        /// must match the stored format exactly for the equality checks to hold.
        /// </summary>
        static string Md5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        [Fact]
        public void Sign_in_answers_each_status_from_the_stored_md5_password()
        {
            // Walks one user through each sign-in status: reset needed, invalid, success, expired
            // and blocked.
            var auth = _host.Channel<IAuthenticationService>("AuthenticationService");
            var users = _host.Channel<ISystemUserService>("SystemUserService");
            string ann = NewUser(_tag + "ann");
            // Read from the one mail Add sent to the new user.
            string mailed = PasswordIn(MailsTo(ann + "@example.com").Single());

            // A new user signs in with the mailed password and is told to change it.
            Assert.Equal(AuthenticateStatus.ResetPassword, auth.AuthenticateUser(_taxId, ann, mailed));
            // A wrong password gives InvalidUser even while a reset is pending.
            Assert.Equal(AuthenticateStatus.InvalidUser, auth.AuthenticateUser(_taxId, ann, "wrong"));
            var changed = auth.UpdatePassword(ann, "secret");
            Assert.Equal("Y", changed.Active);
            Assert.Equal(AuthenticateStatus.Success, auth.AuthenticateUser(_taxId, ann, "secret"));
            Assert.Equal(AuthenticateStatus.InvalidUser, auth.AuthenticateUser(_taxId, ann, "wrong"));
            // A wrong tax id with the right password is also InvalidUser; sign-in reports no
            // separate company status.
            Assert.Equal(AuthenticateStatus.InvalidUser, auth.AuthenticateUser("other", ann, "secret"));
            Assert.Equal(AuthenticateStatus.InvalidUser, auth.AuthenticateUser(_taxId, _tag + "nobody", "secret"));

            // Expiry is moved into the past directly in the table so the expired branch can be
            // reached.
            _host.Execute("jalnetra.db", "update systemUser set pwdExpiresOn = '2000-01-01 00:00:00' where id = '" + ann + "'");
            Assert.Equal(AuthenticateStatus.PasswordExpired, auth.AuthenticateUser(_taxId, ann, "secret"));
            // Saving the same password again pushes the expiry about 90 days ahead, which makes
            // the next sign-in succeed.
            Assert.InRange(auth.UpdatePassword(ann, "secret").PwdExpiresOn, DateTime.Now.AddDays(89), DateTime.Now.AddDays(91));
            Assert.Equal(AuthenticateStatus.Success, auth.AuthenticateUser(_taxId, ann, "secret"));
            // Disabled through the user service; the right password then gives Blocked.
            users.Delete(ann, "remover");
            Assert.Equal(AuthenticateStatus.Blocked, auth.AuthenticateUser(_taxId, ann, "secret"));

            // VerifyEmail returns the user for a known address and null for an unknown one.
            Assert.Equal(ann, auth.VerifyEmail(ann + "@example.com").Id);
            Assert.Equal("Ann", auth.GetAuthenticatedUser(ann).Name);
            Assert.Null(auth.VerifyEmail(_tag + "nobody@example.com"));
        }

        [Fact]
        public void A_reset_password_is_stored_and_mailed_from_the_template()
        {
            var auth = _host.Channel<IAuthenticationService>("AuthenticationService");
            string ann = NewUser(_tag + "ann");
            // Activates the user so a later success proves the old password worked before the
            // reset.
            auth.UpdatePassword(ann, "secret");

            Assert.Equal(ResetPasswordStatus.InvalidUser, auth.ResetPassword(_taxId, _tag + "nobody"));
            // Reset, unlike sign-in, tells a wrong company apart from an unknown user.
            Assert.Equal(ResetPasswordStatus.InvalidCompany, auth.ResetPassword("other", ann));
            Assert.Equal(AuthenticateStatus.Success, auth.AuthenticateUser(_taxId, ann, "secret"));
            Assert.Equal(ResetPasswordStatus.Success, auth.ResetPassword(_taxId, ann));

            // Last() takes the newest mail, since the mail sent by Add is addressed to the same
            // user.
            var mail = MailsTo(ann + "@example.com").Last();
            Assert.Contains("Subject: JALNETRA - Password Reset", mail);
            Assert.Contains("<h1>JALNETRA - Password Reset</h1>", mail);
            // The greeting puts the last name first, then the first name, as User sets them.
            Assert.Contains("Hi Lee " + ann + ", Ann.", mail);
            Assert.Contains("http://127.0.0.1/", mail);
            // The template placeholder has been replaced with the configured environment URL
            // asserted just above.
            Assert.DoesNotContain("[JALNETRA_ENVIRONMENT_URL]", mail);
            string reset = PasswordIn(mail);
            // After the reset the old password no longer signs in, and the mailed one asks for a
            // change, as a new user's does.
            Assert.Equal(AuthenticateStatus.InvalidUser, auth.AuthenticateUser(_taxId, ann, "secret"));
            Assert.Equal(AuthenticateStatus.ResetPassword, auth.AuthenticateUser(_taxId, ann, reset));
        }

        [Fact]
        public void Groups_form_a_tree_and_disabling_one_disables_its_branch()
        {
            // Builds a root, a child and a leaf in one branch, plus a separate root that must
            // survive disabling the branch.
            var groups = _host.Channel<ISystemGroupService>("SystemGroupService");
            int root = NewGroup(_tag + " Root", null, _instanceId);
            int child = NewGroup(_tag + " Child", root, _instanceId);
            int leaf = NewGroup(_tag + " Leaf", child, _instanceId);
            int other = NewGroup(_tag + " Other", null, _instanceId);

            var tree = groups.GetTreeByTerm(_tag).ToList();
            // Level is the depth counted from 1: root 1, child 2, leaf 3.
            Assert.Equal(new int?[] { 1, 2, 3 }, new[] { root, child, leaf }.Select(id => tree.Single(x => x.Id == id).Level));
            Assert.True(tree.Single(x => x.Id == root).IsGroupHeader);
            Assert.False(tree.Single(x => x.Id == leaf).IsGroupHeader);
            // Each tree row carries the name of the instance its group belongs to.
            Assert.Equal(_tag + " Instance", tree.Single(x => x.Id == leaf).InstanceName);

            var edit = groups.Get(other);
            edit.Purpose = "renamed purpose";
            groups.Edit(edit);
            Assert.Equal("renamed purpose", groups.Get(other).Purpose);

            // Disabling the root also sets Active "N" on the child and the leaf, while DisabledBy
            // is checked only on the root.
            groups.Delete(root, "remover");
            Assert.Equal("remover", groups.Get(root).DisabledBy);
            Assert.All(new[] { root, child, leaf }, id => Assert.Equal("N", groups.Get(id).Active));
            Assert.Equal(new[] { other }, groups.GetAllActive().Where(x => x.Name.StartsWith(_tag)).Select(x => x.Id));
            // All four still come back from GetAll: disabling is soft.
            Assert.Equal(4, groups.GetAll().Count(x => x.Name.StartsWith(_tag)));

            // An unknown id is a fault.
            Assert.ThrowsAny<FaultException>(() => groups.Get(-1));
        }

        /// <summary>Feature types and features of this test's system: menu, button, hidden and divider.</summary>
        string[] NewFeatures()
        {
            // Three feature types are inserted on every call, so each test gets new type ids. The
            // four features that follow are, by index: 0 menu link, 1 button, 2 a second menu
            // link, 3 divider; displayOrder is the index.
            int url = Insert("featureType", "insert into featureType (name, description) values ('url', 'menu link')");
            int button = Insert("featureType", "insert into featureType (name, description) values ('button', 'button')");
            int divider = Insert("featureType", "insert into featureType (name, description) values ('Dividor', 'divider')");
            var ids = new[] { _tag + ".menu", _tag + ".button", _tag + ".later", _tag + ".divider" };
            var types = new[] { url, button, url, divider };
            for (int i = 0; i < ids.Length; i++)
                _host.Execute("jalnetra.db", "insert into feature (id, jalnetraSystemId, featureTypeId, name, title, displayOrder, active, openInNewWindow, spanClass, isTextButton) values ('"
                    + ids[i] + "', " + _systemId + ", " + types[i] + ", '" + ids[i] + " name', '" + ids[i] + " title', " + i + ", 'Y', 'N', '', 'N')");
            return ids;
        }

        [Fact]
        public void Group_permissions_are_replaced_as_a_whole_and_listed_per_group()
        {
            // One group gets the menu and button features and a group of a second instance gets
            // the second menu link, so the listing can show linked and unlinked features.
            var permissions = _host.Channel<ISystemGroupPermissionService>("SystemGroupPermissionService");
            var f = NewFeatures();
            int group = NewGroup(_tag + " Editors", null, _instanceId);
            int otherInstance = NewInstance(_tag + " Second");
            int other = NewGroup(_tag + " Readers", null, otherInstance);

            permissions.SaveSystemGroupFeaturesByGroupId(group, new[] { f[0], f[1] }, "jobs8");
            permissions.SaveSystemGroupFeaturesByGroupId(other, new[] { f[2] }, "jobs8");
            // The expected ids are sorted by suffix: ".button", ".later", ".menu". The divider
            // feature does not appear in this listing.
            var listed = permissions.GetAllSystemGroupFeaturesBy(group, _tag, 0, _systemId).ToList();
            Assert.Equal(new[] { f[1], f[2], f[0] }, listed.Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(new[] { f[1], f[0] }, listed.Where(x => x.IsFeatureForSystemGroup).Select(x => x.Id).OrderBy(x => x));

            // Saving replaces the group's whole feature set: only the second menu link remains
            // linked.
            permissions.SaveSystemGroupFeaturesByGroupId(group, new[] { f[2] }, "jobs8");
            Assert.Equal(new[] { f[2] }, permissions.GetAllSystemGroupFeaturesBy(group, _tag, 0, _systemId).Where(x => x.IsFeatureForSystemGroup).Select(x => x.Id));
            // Filtered by the instance id as a string, the tree holds just this test's group, and
            // GroupFeature shows the title of its feature.
            Assert.Equal(f[2] + " title", permissions.GetTreeByTerm(_tag, _instanceId.ToString()).Single().GroupFeature);
            Assert.Equal(other, permissions.GetTreeByTerm(_tag, otherInstance.ToString()).Single().Id);

            // An unknown group is refused.
            Assert.ThrowsAny<FaultException>(() => permissions.SaveSystemGroupFeaturesByGroupId(-1, new[] { f[0] }, "jobs8"));
        }

        [Fact]
        public void Menus_features_systems_and_instances_of_a_user_are_cached_until_cleared()
        {
            // Checks translated menus, granted features, instances and systems for a user, and
            // shows that user lookups keep serving cached data until ClearAll.
            var permissionService = _host.Channel<IPermissionService>("PermissionService");
            var f = NewFeatures();
            // A language named tag + "-lang" with a translation for the menu feature; choosing it
            // below makes the menu show the translated name.
            int language = Insert("jalnetraLanguage", "insert into jalnetraLanguage (name, active) values ('" + _tag + "-lang', 'Y')");
            _host.Execute("jalnetra.db", "insert into featureTranslation (featureId, jalnetraLanguageId, name, title) values ('" + f[0] + "', " + language + ", 'Menu traduit', 'Titre traduit')");
            int group = NewGroup(_tag + " Editors", null, _instanceId);
            _host.Channel<ISystemGroupPermissionService>("SystemGroupPermissionService").SaveSystemGroupFeaturesByGroupId(group, new[] { f[0], f[1] }, "jobs8");
            string ann = _tag + "ann";
            // The user is added through the service with a profile linking the group that was
            // granted the menu and button features.
            _host.Channel<ISystemUserService>("SystemUserService").Add(User(ann, NewProfile(_tag + " Editors profile", group)));
            _host.Channel<IUserPreferenceService>("UserPreferenceService").SetPreferenceLanguage(_taxId, ann, _tag + "-lang");

            var menu = permissionService.GetAllMenuByUserId(_taxId, ann).ToList();
            Assert.Equal("Menu traduit", menu.Single(x => x.Id == f[0]).Name);
            // The divider appears in the menu although it was never granted; the granted button
            // and the ungranted menu link do not.
            Assert.Contains(menu, x => x.Id == f[3]);
            Assert.DoesNotContain(menu, x => x.Id == f[1] || x.Id == f[2]);
            // The feature list holds both granted features, button and menu alike.
            Assert.Equal(new[] { f[1], f[0] }, permissionService.GetAllFeaturesByUserId(_taxId, ann).Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(_tag + " Instance", permissionService.GetAllInstancesByUserId(_taxId, ann).Single().Name);
            // The system list is cached for everyone; the active list is read each time.
            int systems = permissionService.GetAllSystems().Count();
            int added = Insert("jalnetraSystem", "insert into jalnetraSystem (name, active, displayOrder) values ('" + _tag + " Later', 'Y', 2)");
            // The count stays the same after a new system row is inserted, because the list is
            // cached.
            Assert.Equal(systems, permissionService.GetAllSystems().Count());
            Assert.Contains(permissionService.GetAllSystemsActive(), x => x.Id == added);
            // Feature groups: 0 lists them all, a system those whose name holds the system's.
            int tools = Insert("featureGroup", "insert into featureGroup (name, description) values ('" + _tag + " Later tools', 'd')");
            Assert.Contains(permissionService.GetAllFeatureGroupsRelatedBy(0), x => x.Id == tools);
            Assert.Contains(permissionService.GetAllFeatureGroupsRelatedBy(added), x => x.Id == tools);
            // True when any of the ids is held: "none" is not held, but the button is.
            Assert.True(permissionService.ContainsFeaturesByUserId(_taxId, ann, new[] { f[1], "none" }));
            Assert.False(permissionService.ContainsFeaturesByUserId(_taxId, ann, new[] { f[2] }));

            // A new permission shows only after the user's cache is cleared.
            _host.Channel<ISystemGroupPermissionService>("SystemGroupPermissionService").SaveSystemGroupFeaturesByGroupId(group, new[] { f[0], f[1], f[2] }, "jobs8");
            // Still false right after the grant, because the user's features were cached by the
            // earlier calls.
            Assert.False(permissionService.ContainsFeaturesByUserId(_taxId, ann, new[] { f[2] }));
            Assert.DoesNotContain(permissionService.GetAllMenuByUserId(_taxId, ann), x => x.Id == f[2]);
            // Clears the cache of this tax id and user only; the next calls read the new grant.
            permissionService.ClearAll(_taxId, ann);
            Assert.True(permissionService.ContainsFeaturesByUserId(_taxId, ann, new[] { f[2] }));
            Assert.Contains(permissionService.GetAllMenuByUserId(_taxId, ann), x => x.Id == f[2]);
        }

        [Fact]
        public void Profiles_hold_groups_and_are_disabled()
        {
            // One profile holds two groups, and a spare profile with no groups is there to be
            // disabled.
            var profiles = _host.Channel<ISystemProfileService>("SystemProfileService");
            int editors = NewGroup(_tag + " Editors", null, _instanceId);
            int readers = NewGroup(_tag + " Readers", null, _instanceId);
            int profile = NewProfile(_tag + " Staff", editors, readers);
            int spare = NewProfile(_tag + " Spare");

            // Filtered by tag, instance, system and area, both groups come back flagged as linked,
            // Editors first.
            var linked = profiles.GetAllSystemUserGroupsBy(profile, _tag, _instanceId, _systemId, _areaId).ToList();
            Assert.Equal(new[] { _tag + " Editors", _tag + " Readers" }, linked.Select(x => x.Name));
            Assert.True(linked.All(x => x.IsGroupForSystemProfile));
            Assert.Equal(_tag + " Area", linked[0].AreaName);

            var edit = profiles.Get(profile);
            edit.Purpose = "only editors";
            // Setting SystemGroups and saving replaces the profile's groups with the editors group
            // alone.
            edit.SystemGroups = new[] { editors };
            profiles.Edit(edit);
            Assert.Equal("only editors", profiles.Get(profile).Purpose);
            // With zero for instance, system and area, the editors group is still the only linked
            // one listed.
            Assert.Equal(new[] { editors }, profiles.GetAllSystemUserGroupsBy(profile, _tag, 0, 0, 0).Where(x => x.IsGroupForSystemProfile).Select(x => x.Id));

            // Disabling is soft: the spare profile leaves GetAllActive but is still counted by
            // GetAll.
            profiles.Delete(spare, "remover");
            Assert.Equal("N", profiles.Get(spare).Active);
            Assert.Equal(new[] { profile }, profiles.GetAllActive().Where(x => x.Name.StartsWith(_tag)).Select(x => x.Id));
            Assert.Equal(2, profiles.GetAll().Count(x => x.Name.StartsWith(_tag)));

            // An unknown id is a fault.
            Assert.ThrowsAny<FaultException>(() => profiles.Get(-1));
        }

        [Fact]
        public void Preferred_language_and_instance_are_kept_per_user()
        {
            // The user comes from NewUser, so it belongs to a group of this test's instance, which
            // serves as the default instance.
            var preferences = _host.Channel<IUserPreferenceService>("UserPreferenceService");
            string ann = NewUser(_tag + "ann");
            int second = NewInstance(_tag + " Second");

            // en-US is returned before any language has been set.
            Assert.Equal("en-US", preferences.GetPreferenceLanguage(_taxId, ann).Language);
            preferences.SetPreferenceLanguage(_taxId, ann, "pt-BR");
            Assert.Equal("pt-BR", preferences.GetPreferenceLanguage(_taxId, ann).Language);
            // Under another tax id the same user still gets the default, so the language is kept
            // per company and user.
            Assert.Equal("en-US", preferences.GetPreferenceLanguage("other", ann).Language);

            // Without a choice, the instance of the user's group is returned, as a string.
            Assert.Equal(_instanceId.ToString(), preferences.GetPreferenceInstance(_taxId, ann).Instance);
            preferences.SetPreferenceInstance(_taxId, ann, second.ToString());
            Assert.Equal(second.ToString(), preferences.GetPreferenceInstance(_taxId, ann).Instance);
            // Resetting drops the chosen instance and falls back to the group's instance again.
            preferences.ResetPreferenceInstance(_taxId, ann);
            Assert.Equal(_instanceId.ToString(), preferences.GetPreferenceInstance(_taxId, ann).Instance);

            // A user in no group has no instance to fall back on: none is stored, and a reset
            // removes the chosen one.
            string nobody = _tag + "nobody";
            Assert.Null(preferences.GetPreferenceInstance(_taxId, nobody).Instance);
            Assert.Null(preferences.GetPreferenceInstance(_taxId, nobody).Instance);
            preferences.SetPreferenceInstance(_taxId, nobody, second.ToString());
            preferences.ResetPreferenceInstance(_taxId, nobody);
            Assert.Null(preferences.GetPreferenceInstance(_taxId, nobody).Instance);
        }

        static Pivot.DTOCustomPivotFilter PivotValue(params string[] rows)
        {
            // cols and vals are left unset; the round trip below returns cols as an empty array.
            return new Pivot.DTOCustomPivotFilter { rows = rows, rendererName = "Table", aggregatorName = "Count", slider = 3, showTotals = true };
        }

        [Fact]
        public void Pivot_filters_are_saved_per_user_with_their_json_value()
        {
            // Saves two pivot filters for a user and checks the JSON value, the cached list, an
            // edit, a delete and the data source.
            var filters = _host.Channel<ISystemUserPivotFilterService>("SystemUserPivotFilterService");
            // The data source belongs to a system inserted under the literal name iProject. The
            // project-filter calls find filters over this source, and the demand call finds none.
            int project = Insert("jalnetraSystem", "insert into jalnetraSystem (name, active, displayOrder) values ('iProject', 'Y', 1)");
            int source = Insert("pivotDataSource", "insert into pivotDataSource (jalnetraSystemId, title, url, createdBy, creationAt) values (" + project + ", '" + _tag + " Projects', '/pivot/projects', 'jobs8', '2024-01-01 00:00:00')");
            string ann = _tag + "ann";
            // Reading the empty cached list first does not hide the filters added next; the later
            // cached read sees both.
            Assert.Empty(filters.GetAllProjectCustomPivotFilterCached(ann, _taxId));
            foreach (var name in new[] { "By area", "By status" })
                filters.AddCustomPivotFilter(new Pivot.DTOSystemUserPivotFilterWithValue<Pivot.DTOCustomPivotFilter> { Name = name, Description = name, SystemUserId = ann, TaxId = _taxId, PivotDataSourceId = source, C3RenderOption = "{}", Value = PivotValue(name) });

            var saved = filters.GetAllProjectCustomPivotFilterByUser(ann, _taxId).OrderBy(x => x.Name).ToList();
            Assert.Equal(new[] { "By area", "By status" }, saved.Select(x => x.Name));
            Assert.Equal(2, filters.GetAllProjectCustomPivotFilterCached(ann, _taxId).Count());
            Assert.Empty(filters.GetAllDemandCustomPivotFilterByUser(ann, _taxId));
            // The Value object comes back from the stored JSON with its rows, cols and slider.
            var first = filters.GetCustomPivotFilterById(saved[0].Id);
            Assert.Equal(new[] { "By area" }, first.Value.rows);
            Assert.Empty(first.Value.cols);
            Assert.Equal(3, first.Value.slider);

            // Edits both the value and the name; the changed name shows up in the cached list
            // after the delete below.
            first.Value.cols = new[] { "Year" };
            first.Name = "By area and year";
            filters.EditCustomPivotFilter(first);
            Assert.Equal(new[] { "Year" }, filters.GetCustomPivotFilterById(first.Id).Value.cols);
            // Deletes "By status", the second entry in name order, and the cached list shows only
            // the renamed first filter.
            filters.Delete(saved[1].Id, "jobs8");
            Assert.Equal(new[] { "By area and year" }, filters.GetAllProjectCustomPivotFilterCached(ann, _taxId).Select(x => x.Name));
            Assert.Contains(filters.GetPivotDatasourceProjectActive(), x => x.Id == source);
            Assert.Equal("/pivot/projects", filters.GetPivotDatasourceById(source).Url);

            // An unknown id is answered with nothing.
            Assert.Null(filters.GetCustomPivotFilterById(-1));
        }

        [Fact]
        public void Screen_filters_are_saved_per_user_with_their_json_value()
        {
            // Demand filters are stored under a system inserted as iDemand with a screen named
            // 'Report - Custom Pivot'.
            var filters = _host.Channel<ISystemUserScreenFilterService>("SystemUserScreenFilterService");
            int demand = Insert("jalnetraSystem", "insert into jalnetraSystem (name, active, displayOrder) values ('iDemand', 'Y', 2)");
            _host.Execute("jalnetra.db", "insert into jalnetraScreen (jalnetraSystemId, name, active, nrOrder) values (" + demand + ", 'Report - Custom Pivot', 'Y', 1)");
            string ann = _tag + "ann";
            Assert.Empty(filters.GetAllDemandCustomPivotFilterCached(ann, _taxId));
            foreach (var name in new[] { "By area", "By status" })
                filters.AddDemandCustomPivotFilter(new Screen.DTOSystemUserScreenFilterWithValue<Screen.DTOCustomPivotFilter> { Name = name, Description = name + " " + _tag, SystemUserId = ann, TaxId = _taxId, C3RenderOption = "{}", Value = new Screen.DTOCustomPivotFilter { rows = new[] { name }, rendererName = "Table" } });

            var saved = filters.GetAllDemandCustomPivotFilterByUser(ann, _taxId).OrderBy(x => x.Name).ToList();
            Assert.Equal(new[] { "By area", "By status" }, saved.Select(x => x.Name));
            Assert.Equal(2, filters.GetAllDemandCustomPivotFilterCached(ann, _taxId).Count());
            var first = filters.GetDemandCustomPivotFilterById(saved[0].Id);
            Assert.Equal(new[] { "By area" }, first.Value.rows);
            Assert.Empty(first.Value.vals);

            first.Value.vals = new[] { "Cost" };
            filters.EditDemandCustomPivotFilter(first);
            Assert.Equal(new[] { "Cost" }, filters.GetDemandCustomPivotFilterById(first.Id).Value.vals);
            Assert.Equal(ann, filters.Get(saved[1].Id).SystemUserId);
            // The tag is only in the Description, so GetByTerm matches on it; the arguments "Name"
            // and true give the two names in this order.
            Assert.Equal(new[] { "By area", "By status" }, filters.GetByTerm(_tag, "Name", true).Select(x => x.Name));
            filters.Delete(saved[0].Id, "jobs8");
            Assert.Equal(new[] { "By status" }, filters.GetAllDemandCustomPivotFilterCached(ann, _taxId).Select(x => x.Name));

            // An unknown id is answered with nothing.
            Assert.Null(filters.GetDemandCustomPivotFilterById(-1));
        }

        static DTOSystemUserProjectStepView Step(int id, int? parentId, bool expanded)
        {
            // One tree node: its step id, its parent (null for a top step) and whether it is
            // expanded.
            return new DTOSystemUserProjectStepView { ProjectStepId = id, ParentId = parentId, Expanded = expanded };
        }

        [Fact]
        public void Project_step_trees_are_kept_per_user_and_collapsing_a_step_collapses_its_children()
        {
            // A tree is kept per user, tax id and project id; project 1 is built step by step and
            // project 2 through Add and Edit.
            var trees = _host.Channel<ISystemUserProjectStepTreeService>("SystemUserProjectStepTreeService");
            string ann = _tag + "ann";
            // An unknown tree gives an empty step list and a null tree.
            Assert.Empty(trees.GetProjectStepViews(ann, _taxId, 1));
            Assert.Null(trees.Get(ann, _taxId, 1));

            // Steps 10 > 11 > 12 form one branch and 20 is a second top step; step 10 is then
            // saved again, collapsed.
            trees.SaveProjectStepView(ann, _taxId, 1, Step(10, null, true));
            trees.SaveProjectStepView(ann, _taxId, 1, Step(11, 10, true));
            trees.SaveProjectStepView(ann, _taxId, 1, Step(12, 11, true));
            trees.SaveProjectStepView(ann, _taxId, 1, Step(20, null, true));
            trees.SaveProjectStepView(ann, _taxId, 1, Step(10, null, false));
            var views = trees.GetProjectStepViews(ann, _taxId, 1).ToList();
            // Saving step 10 again moves it to the end of the list instead of keeping its place.
            Assert.Equal(new[] { 11, 12, 20, 10 }, views.Select(x => x.ProjectStepId));
            // Collapsing step 10 also collapses its child 11 and grandchild 12, while step 20 in
            // the other branch stays expanded.
            Assert.Equal(new[] { false, false, true, false }, views.Select(x => x.Expanded));

            // Saving a list replaces every step of the tree: only step 30 remains.
            trees.SaveProjectStepViewsList(ann, _taxId, 1, new List<DTOSystemUserProjectStepView> { Step(30, null, true) });
            Assert.Equal(new[] { 30 }, trees.Get(ann, _taxId, 1).ProjectStepViews.Select(x => x.ProjectStepId));

            trees.Add(new DTOSystemUserProjectStepTree { SystemUserId = ann, TaxId = _taxId, ProjectId = 2, ProjectStepViews = new List<DTOSystemUserProjectStepView> { Step(40, null, true), Step(41, 40, true) } });
            // Edit replaces the step list too: step 41 is gone and step 40 is now collapsed.
            trees.Edit(new DTOSystemUserProjectStepTree { SystemUserId = ann, TaxId = _taxId, ProjectId = 2, ProjectStepViews = new List<DTOSystemUserProjectStepView> { Step(40, null, false) } });
            Assert.False(trees.GetProjectStepViews(ann, _taxId, 2).Single().Expanded);
            // The user now has trees for projects 1 and 2.
            Assert.Equal(2, trees.GetAll().Count(x => x.SystemUserId == ann));
        }

        [Fact]
        public void Stored_mails_are_sent_once_to_the_pickup_folder()
        {
            var mails = _host.Channel<ISystemMailService>("SystemMailService");
            foreach (var who in new[] { "ann", "bob" })
                mails.Add(new DTOSystemMail { Recipients = _tag + who + "@example.com", SubjectText = _tag + " notice for " + who, Body = "<p>Hello " + who + "</p>", CreatedAt = DateTime.Now });
            // Sorted by recipient, index 0 is the tag + "ann" mail and index 1 the tag + "bob"
            // one.
            var pending = mails.GetByTerm(_tag).OrderBy(x => x.Recipients).ToList();
            Assert.Equal(2, pending.Count);
            // Unsent mails count as active.
            Assert.Equal(2, mails.GetAllActives().Count(x => x.SubjectText.StartsWith(_tag)));

            mails.Send(pending[0].IdSystemMail);
            // Sending the same id twice still yields exactly one mail in the folder, asserted
            // next.
            mails.Send(pending[0].IdSystemMail);
            var sent = MailsTo(_tag + "ann@example.com").Single();
            Assert.Contains("Subject: " + _tag + " notice for ann", sent);
            Assert.Contains("<p>Hello ann</p>", sent);
            // SendedAt is set once the mail is sent, and the sent mail then leaves the active
            // list.
            Assert.NotNull(mails.Get(pending[0].IdSystemMail).SendedAt);
            Assert.Equal(new[] { pending[1].IdSystemMail }, mails.GetAllActives().Where(x => x.SubjectText.StartsWith(_tag)).Select(x => x.IdSystemMail));

            var edit = pending[1];
            edit.SubjectText = _tag + " reminder";
            mails.Edit(edit);
            Assert.Equal(_tag + " reminder", mails.Get(edit.IdSystemMail).SubjectText);
            // Unlike the user and group deletes, this removes the row: GetAll keeps only the mail
            // that was sent.
            mails.Delete(edit.IdSystemMail);
            Assert.Single(mails.GetAll().Where(x => x.SubjectText.StartsWith(_tag)));
            // The second mail was edited and deleted without ever being sent, so nothing reached
            // its address.
            Assert.Empty(MailsTo(_tag + "bob@example.com"));

            // An unknown id sends nothing.
            mails.Send(-1);
        }

        [Fact]
        public void Files_are_uploaded_and_downloaded_by_name_through_the_configured_folder()
        {
            var files = _host.Channel<IFileService>("FileService");
            // 40000 bytes from a Random seeded with 7, so the content is the same on every run and
            // is compared byte for byte after the round trip.
            var bytes = new byte[40000];
            new Random(7).NextBytes(bytes);
            // Length is passed along with the stream, and the download reports the same length
            // back.
            files.UploadFile(new RemoteFileInfo { FileName = _tag + ".bin", Length = bytes.Length, FileByteStream = new MemoryStream(bytes) });

            // The file is fetched again by name alone, from the folder the service is configured
            // with.
            var got = files.DownloadFile(new DownloadRequest { FileName = _tag + ".bin" });
            Assert.Equal(bytes.Length, got.Length);
            var copy = new MemoryStream();
            got.FileByteStream.CopyTo(copy);
            Assert.Equal(bytes, copy.ToArray());

            // A name that leaves the folder is refused.
            Assert.ThrowsAny<FaultException>(() => files.UploadFile(new RemoteFileInfo { FileName = "../" + _tag + ".txt", FileByteStream = new MemoryStream(new byte[1]) }));
        }
    }
}
