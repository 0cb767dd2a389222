-- SQLite schema of the JALNETRA databases, for the SQL Server stand-in (stubs/SqlServer).
-- The same file makes both databases: JALNETRAEntities2 (jalnetra.db) and JALNETRALobEntities (jalnetra_lob.db):
--   sqlite3 jalnetra.db < 001_JALNETRAData/sql/schema.sql
-- Tables and views are named without their SQL Server schema (legacy.area -> area), as SQLite's EF6 provider
-- drops it. Column names and store types are those of the configurations in src/Configuration; identity keys
-- are "integer primary key autoincrement"; varchar(max) / varbinary(max) columns are written without a length
-- (SQLite does not accept "max"). Dates are ISO 8601 text, booleans 1/0, char(1) flags 'Y'/'N'. Text columns are
-- COLLATE NOCASE: SQL Server's default collation compares text ignoring case.
-- No foreign-key constraints: Entity Framework keeps the relationships.

-- legacy.area
CREATE TABLE "area" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "externalId" varchar(100) COLLATE NOCASE,
  "name" varchar(200) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "averageCostPerHour" decimal(15,5) NOT NULL
);

-- legacy.areaContact
CREATE TABLE "areaContact" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "areaId" int NOT NULL,
  "name" varchar(200) COLLATE NOCASE,
  "jobFunction" varchar(100) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- legacy.areaContactDevice
CREATE TABLE "areaContactDevice" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "areaContactId" int NOT NULL,
  "contactTypeId" int NOT NULL,
  "value" varchar(100) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- legacy.areaXSystem
CREATE TABLE "areaXSystem" (
  "areaId" int NOT NULL,
  "systemId" int NOT NULL,
  "areaOwnsSystem" char(1) COLLATE NOCASE NOT NULL,
  PRIMARY KEY ("areaId", "systemId")
);

-- audit.auditTrail
CREATE TABLE "auditTrail" (
  "eventTime" datetime NOT NULL,
  "eventType" int NOT NULL,
  "systemUser" varchar(100) COLLATE NOCASE,
  "systemUserIp" varchar(50) COLLATE NOCASE,
  "eventDescription" varchar COLLATE NOCASE NOT NULL
);

-- budget.budget
CREATE TABLE "budget" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "instanceId" int NOT NULL,
  "budgetStatusId" int NOT NULL,
  "currencyId" int NOT NULL,
  "derivedFromId" int,
  "name" varchar(1000) COLLATE NOCASE NOT NULL,
  "fiscalYear" int NOT NULL,
  "startAt" datetime NOT NULL,
  "endsAt" datetime NOT NULL,
  "comments" varchar(4000) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- budget.budgetItem
CREATE TABLE "budgetItem" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "budgetId" int NOT NULL,
  "instanceId" int NOT NULL,
  "budgetItemTypeId" int NOT NULL,
  "costCenterId" varchar(20) COLLATE NOCASE NOT NULL,
  "requestedBy" varchar(100) COLLATE NOCASE NOT NULL,
  "inBehalfOfAreaId" int NOT NULL,
  "name" varchar(1000) COLLATE NOCASE NOT NULL,
  "reason" varchar(4000) COLLATE NOCASE NOT NULL,
  "comments" varchar(4000) COLLATE NOCASE,
  "isAsset" char(1) COLLATE NOCASE NOT NULL,
  "annualDepreciationFactor" decimal(5,2),
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- domain.budgetItemType
CREATE TABLE "budgetItemType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "isRunTheCompany" char(1) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "dsabledAt" datetime
);

-- domain.budgetStatus
CREATE TABLE "budgetStatus" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "dsabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- domain.calendarType
CREATE TABLE "calendarType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "acronym" char(3) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "dsabledAt" datetime
);

-- lob.closedContractEventFile
CREATE TABLE "closedContractEventFile" (
  "id" int NOT NULL,
  "contractEventId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("id")
);

-- lob.closedContractEventStepFile
CREATE TABLE "closedContractEventStepFile" (
  "id" int NOT NULL,
  "contractEventStepId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("id")
);

-- lob.closedPrioritizationItemFile
CREATE TABLE "closedPrioritizationItemFile" (
  "id" int NOT NULL,
  "prioritizationItemId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("id")
);

-- lob.closedProjectFile
CREATE TABLE "closedProjectFile" (
  "id" int NOT NULL,
  "projectId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("id")
);

-- lob.closedProjectStepFile
CREATE TABLE "closedProjectStepFile" (
  "id" int NOT NULL,
  "projectStepId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("id")
);

-- lob.closedTestFile
CREATE TABLE "closedTestFile" (
  "id" int NOT NULL,
  "testId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("id")
);

-- dbo.ClosedTestFiles (no configuration: the core context maps it by convention, reached through navigation properties)
CREATE TABLE "ClosedTestFiles" (
  "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "TestId" int NOT NULL,
  "Name" nvarchar COLLATE NOCASE,
  "Description" nvarchar COLLATE NOCASE,
  "FileName" nvarchar COLLATE NOCASE,
  "FileObject" varbinary,
  "MimeType" nvarchar COLLATE NOCASE,
  "OrderBy" int,
  "CreatedBy" nvarchar COLLATE NOCASE,
  "CreatedAt" datetime NOT NULL,
  "DisabledBy" nvarchar COLLATE NOCASE,
  "DisabledAt" datetime
);

-- core.company
CREATE TABLE "company" (
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "name" varchar(200) COLLATE NOCASE NOT NULL,
  "address" varchar(500) COLLATE NOCASE,
  "contact" varchar(200) COLLATE NOCASE,
  "contractId" varchar(100) COLLATE NOCASE,
  "logoUrl" varchar(500) COLLATE NOCASE,
  "lastAuditBy" varchar(100) COLLATE NOCASE,
  "lastAuditDate" datetime,
  "validationKey" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("taxId")
);

-- legacy.contactType
CREATE TABLE "contactType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(500) COLLATE NOCASE NOT NULL
);

-- conman.contract
CREATE TABLE "contract" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "supplierTaxId" varchar(20) COLLATE NOCASE NOT NULL,
  "name" varchar(200) COLLATE NOCASE NOT NULL,
  "startAt" datetime NOT NULL,
  "endsAt" datetime NOT NULL,
  "comments" varchar(4000) COLLATE NOCASE,
  "lastQa" datetime,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "parentId" int,
  "contractStatusId" int NOT NULL,
  "ownedByAreaId" int,
  "managedByAreaId" int,
  "originalContractId" int,
  "previousContractId" int,
  "investment" decimal(15,2),
  "initialMontlyInstallment" decimal(15,2),
  "monthlyInstallment" int NOT NULL,
  "amount" decimal(15,2),
  "currencyId" int NOT NULL,
  "earlyTerminatedBy" varchar(100) COLLATE NOCASE,
  "earlyTerminatedAt" datetime,
  "earlyTerminatedReason" varchar(4000) COLLATE NOCASE,
  "earlyTerminatedApprovalBy" varchar(100) COLLATE NOCASE,
  "earlyTerminatedApprovalAt" datetime,
  "contractTypeId" int NOT NULL
);

-- conman.contractCrossArea
CREATE TABLE "contractCrossArea" (
  "contractId" int NOT NULL,
  "areaId" int NOT NULL,
  "isOwner" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  PRIMARY KEY ("contractId", "areaId")
);

-- conman.contractCrossInstance
CREATE TABLE "contractCrossInstance" (
  "contractId" int NOT NULL,
  "instanceId" int NOT NULL,
  "isOwner" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  PRIMARY KEY ("contractId", "instanceId")
);

-- conman.contractEvent
CREATE TABLE "contractEvent" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "eventTemplateId" int NOT NULL,
  "eventTriggerId" int NOT NULL,
  "eventStatusId" int NOT NULL,
  "eventDate" datetime NOT NULL,
  "comments" varchar(4000) COLLATE NOCASE,
  "target" datetime,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "contractId" int NOT NULL
);

-- lob.contractEventFile
CREATE TABLE "contractEventFile" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "contractEventId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- conman.contractEventStep
CREATE TABLE "contractEventStep" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "contractEventId" int NOT NULL,
  "parentId" int,
  "eventStepStatusId" int NOT NULL,
  "stepType" char(1) COLLATE NOCASE NOT NULL,
  "name" varchar(100) COLLATE NOCASE,
  "note" text COLLATE NOCASE,
  "target" datetime,
  "stepOrder" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- conman.contractEventStepAction
CREATE TABLE "contractEventStepAction" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "contractEventStepId" int NOT NULL,
  "description" varchar COLLATE NOCASE NOT NULL,
  "outstanding" varchar COLLATE NOCASE,
  "target" datetime,
  "isOfficial" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- lob.contractEventStepFile
CREATE TABLE "contractEventStepFile" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "contractEventStepId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- domain.contractEventStepStatus
CREATE TABLE "contractEventStepStatus" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- domain.contractStatus
CREATE TABLE "contractStatus" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- domain.contractType
CREATE TABLE "contractType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- budget.costCenter
CREATE TABLE "costCenter" (
  "id" varchar(20) COLLATE NOCASE NOT NULL,
  "parentId" varchar(20) COLLATE NOCASE,
  "name" varchar(200) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("id")
);

-- core.country
CREATE TABLE "country" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "abbreviation" varchar(10) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- domain.currency
CREATE TABLE "currency" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "acronym" char(3) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "dsabledAt" datetime
);

-- conman.eventStepPredecessor
CREATE TABLE "eventStepPredecessor" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "eventStepId" int NOT NULL,
  "eventStepPredecessorId" int NOT NULL,
  "rationale" varchar COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL
);

-- conman.eventStepResource
CREATE TABLE "eventStepResource" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "eventStepId" int NOT NULL,
  "resourceId" varchar(100) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL
);

-- conman.eventStepTemplate
CREATE TABLE "eventStepTemplate" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "eventTemplateId" int NOT NULL,
  "eventStepStatusId" int NOT NULL,
  "stepType" char(1) COLLATE NOCASE NOT NULL,
  "name" varchar(100) COLLATE NOCASE,
  "note" text COLLATE NOCASE,
  "daysToFinish" int NOT NULL,
  "target" datetime,
  "stepOrder" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- conman.eventStepTemplatePredecessor
CREATE TABLE "eventStepTemplatePredecessor" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "eventStepTemplateId" int NOT NULL,
  "eventStepTemplatePredecessorId" int NOT NULL,
  "rationale" varchar COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL
);

-- conman.eventStepTemplateResource
CREATE TABLE "eventStepTemplateResource" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "eventStepTemplateId" int NOT NULL,
  "resourceId" varchar(100) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL
);

-- conman.eventStepTemplateWarnWhenDelayed
CREATE TABLE "eventStepTemplateWarnWhenDelayed" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "eventStepTemplateId" int NOT NULL,
  "resourceId" varchar(100) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL
);

-- conman.eventStepWarnWhenDelayed
CREATE TABLE "eventStepWarnWhenDelayed" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "eventStepId" int NOT NULL,
  "resourceId" varchar(100) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL
);

-- conman.eventTemplate
CREATE TABLE "eventTemplate" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "instanceId" int NOT NULL,
  "contractTypeId" int NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- domain.eventTrigger
CREATE TABLE "eventTrigger" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- audit.eventType
CREATE TABLE "eventType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(500) COLLATE NOCASE NOT NULL
);

-- core.feature
CREATE TABLE "feature" (
  "id" varchar(300) COLLATE NOCASE NOT NULL,
  "jalnetraSystemId" int NOT NULL,
  "featureTypeId" int NOT NULL,
  "parentId" varchar(300) COLLATE NOCASE,
  "name" varchar(300) COLLATE NOCASE NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "icon" varchar(300) COLLATE NOCASE,
  "purpose" varchar(300) COLLATE NOCASE,
  "location" varchar(500) COLLATE NOCASE,
  "class" varchar(500) COLLATE NOCASE,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "featureGroupId" int,
  "accessKey" char(1) COLLATE NOCASE,
  "openInNewWindow" char(1) COLLATE NOCASE NOT NULL,
  "spanClass" varchar(500) COLLATE NOCASE NOT NULL,
  "isTextButton" char(1) COLLATE NOCASE NOT NULL,
  PRIMARY KEY ("id")
);

-- core.featureGroup
CREATE TABLE "featureGroup" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(500) COLLATE NOCASE NOT NULL
);

-- core.featureTranslation
CREATE TABLE "featureTranslation" (
  "featureId" varchar(300) COLLATE NOCASE NOT NULL,
  "jalnetraLanguageId" int NOT NULL,
  "name" varchar(300) COLLATE NOCASE NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(300) COLLATE NOCASE,
  PRIMARY KEY ("featureId", "jalnetraLanguageId", "name", "title")
);

-- core.featureType
CREATE TABLE "featureType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(500) COLLATE NOCASE NOT NULL
);

-- core.holiday
CREATE TABLE "holiday" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "locationId" int NOT NULL,
  "name" varchar(200) COLLATE NOCASE NOT NULL,
  "date" date,
  "flCountry" char(1) COLLATE NOCASE,
  "fixedHoliday" char(1) COLLATE NOCASE NOT NULL
);

-- core.instance
CREATE TABLE "instance" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "ownerId" varchar(100) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "parentId" int
);

-- domain.issueCriticity
CREATE TABLE "issueCriticity" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "acronym" char(3) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- core.jalnetraColumn
CREATE TABLE "jalnetraColumn" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "jalnetraTableId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "dataType" int,
  "dataLenght" int,
  "defaultVal" varchar(1000) COLLATE NOCASE,
  "required" int,
  "nrOrder" int NOT NULL
);

-- core.jalnetraLanguage
CREATE TABLE "jalnetraLanguage" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL
);

-- core.jalnetraSchema
CREATE TABLE "jalnetraSchema" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "nrOrder" int NOT NULL
);

-- core.jalnetraScreen
CREATE TABLE "jalnetraScreen" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "jalnetraSystemId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "nrOrder" int NOT NULL
);

-- core.jalnetraScreenTable
CREATE TABLE "jalnetraScreenTable" (
  "jalnetraTableId" int NOT NULL,
  "jalnetraScreenId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "nrOrder" int NOT NULL,
  PRIMARY KEY ("jalnetraTableId", "jalnetraScreenId")
);

-- core.jalnetraSystem
CREATE TABLE "jalnetraSystem" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "displayOrder" int
);

-- core.jalnetraTable
CREATE TABLE "jalnetraTable" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "jalnetraSchemaId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "nrOrder" int NOT NULL
);

-- core.location
CREATE TABLE "location" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "countryId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "gmt" varchar(10) COLLATE NOCASE,
  "state" varchar(100) COLLATE NOCASE,
  "dlstStart" datetime,
  "dlstEnd" datetime,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- domain.meetingStatus
CREATE TABLE "meetingStatus" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- demand.participant
CREATE TABLE "participant" (
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "systemUserid" varchar(100) COLLATE NOCASE NOT NULL,
  "prioritizationId" int NOT NULL,
  PRIMARY KEY ("taxId", "systemUserid", "prioritizationId")
);

-- core.permission
CREATE TABLE "permission" (
  "featureId" varchar(300) COLLATE NOCASE NOT NULL,
  "systemGroupId" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("featureId", "systemGroupId")
);

-- core.pivotDataSource
CREATE TABLE "pivotDataSource" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "jalnetraSystemId" int NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "url" varchar(1000) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- demand.prioritization
CREATE TABLE "prioritization" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "areaId" int NOT NULL,
  "instanceId" int,
  "meetingStatusId" int NOT NULL,
  "scope" varchar(4000) COLLATE NOCASE NOT NULL,
  "meetingDate" datetime NOT NULL,
  "location" varchar(1000) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "agreedBy" varchar(100) COLLATE NOCASE,
  "agreedAt" datetime,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "approvalRequestBy" varchar(100) COLLATE NOCASE,
  "approvalRequestAt" datetime,
  "rejectReason" varchar COLLATE NOCASE
);

-- demand.prioritizationItem
CREATE TABLE "prioritizationItem" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "prioritizationId" int NOT NULL,
  "projectCriticityId" int NOT NULL,
  "projectDifficultyId" int NOT NULL,
  "projectStatusId" int NOT NULL,
  "projectTypeId" int NOT NULL,
  "title" varchar(100) COLLATE NOCASE,
  "description" varchar(5000) COLLATE NOCASE NOT NULL,
  "perpetual" char(1) COLLATE NOCASE NOT NULL,
  "areaPriority" int NOT NULL,
  "target" datetime,
  "closedBy" varchar(100) COLLATE NOCASE,
  "closedDate" datetime,
  "estimatedLossAmount" decimal(15,2) NOT NULL,
  "notifyRiskControl" char(1) COLLATE NOCASE,
  "riskControlAcknowledge" char(1) COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "originalPItemId" int,
  "lastPItemId" int
);

-- demand.prioritizationItemAction
CREATE TABLE "prioritizationItemAction" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "prioritizationItemId" int NOT NULL,
  "description" varchar COLLATE NOCASE NOT NULL,
  "target" datetime,
  "isOfficial" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- demand.prioritizationItemActionResource
CREATE TABLE "prioritizationItemActionResource" (
  "prioritizationItemActionId" int NOT NULL,
  "resource" varchar(100) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  PRIMARY KEY ("prioritizationItemActionId", "resource")
);

-- demand.prioritizationItemCrossArea
CREATE TABLE "prioritizationItemCrossArea" (
  "areaId" int NOT NULL,
  "prioritizationItemId" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE,
  "createdAt" datetime,
  PRIMARY KEY ("areaId", "prioritizationItemId")
);

-- demand.prioritizationItemCrossInstance
CREATE TABLE "prioritizationItemCrossInstance" (
  "instanceId" int NOT NULL,
  "prioritizationItemId" int NOT NULL,
  "createdAt" datetime,
  "createdBy" varchar(100) COLLATE NOCASE,
  PRIMARY KEY ("instanceId", "prioritizationItemId")
);

-- lob.prioritizationItemFile
CREATE TABLE "prioritizationItemFile" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "prioritizationItemId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- demand.prioritizationItemProject
CREATE TABLE "prioritizationItemProject" (
  "prioritizationItemId" int NOT NULL,
  "projectId" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  PRIMARY KEY ("prioritizationItemId", "projectId")
);

-- demand.prioritizationItemQuestionaire
CREATE TABLE "prioritizationItemQuestionaire" (
  "prioritizationItemId" int NOT NULL,
  "questionaireId" int NOT NULL,
  PRIMARY KEY ("prioritizationItemId", "questionaireId")
);

-- demand.prioritizationItemResource
CREATE TABLE "prioritizationItemResource" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "prioritizationItemId" int NOT NULL,
  "resourceTypeId" int NOT NULL,
  "resourceId" varchar(100) COLLATE NOCASE,
  "supplierTaxId" varchar(20) COLLATE NOCASE,
  "budgetItemId" int,
  "costCenterId" varchar(20) COLLATE NOCASE,
  "isInChargeOfProject" char(1) COLLATE NOCASE NOT NULL,
  "hoursPerDay" int,
  "estimatedWork" decimal(15,1) NOT NULL,
  "timeUnitId" int NOT NULL,
  "estimatedWorkInHour" decimal(15,1) NOT NULL,
  "estimatedCost" decimal(15,2) NOT NULL,
  "currencyId" int NOT NULL,
  "estimatedCostDate" datetime,
  "estimateRationale" varchar COLLATE NOCASE
);

-- demand.prioritizationItemScore
CREATE TABLE "prioritizationItemScore" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "prioritizationItemId" int NOT NULL,
  "prioritizationScoreId" int NOT NULL,
  "newProjectCriticityId" int NOT NULL,
  "newPriority" int,
  "rationale" varchar(2000) COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- demand.prioritizationItemSystem
CREATE TABLE "prioritizationItemSystem" (
  "prioritizationItemId" int NOT NULL,
  "systemId" int NOT NULL,
  "isVendorBacklog" varchar(1) COLLATE NOCASE NOT NULL,
  "vendorTicketId" varchar(100) COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("prioritizationItemId", "systemId")
);

-- domain.prioritizationScore
CREATE TABLE "prioritizationScore" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "acronym" char(3) COLLATE NOCASE NOT NULL,
  "weight" decimal(5,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- core.profileGroup
CREATE TABLE "profileGroup" (
  "systemGroupId" int NOT NULL,
  "systemProfileId" int NOT NULL,
  PRIMARY KEY ("systemGroupId", "systemProfileId")
);

-- project.project
CREATE TABLE "project" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "instanceId" int NOT NULL,
  "areaId" int NOT NULL,
  "systemId" int,
  "costCenterId" varchar(20) COLLATE NOCASE,
  "projectCriticityId" int NOT NULL,
  "projectDifficultyId" int NOT NULL,
  "projectStatusId" int NOT NULL,
  "projectTypeId" int NOT NULL,
  "title" varchar(100) COLLATE NOCASE,
  "description" varchar(5000) COLLATE NOCASE NOT NULL,
  "benefitSaving" varchar(1000) COLLATE NOCASE,
  "outstanding" varchar(1000) COLLATE NOCASE,
  "target" datetime,
  "estimatedEffortInHour" int NOT NULL,
  "realizedEffortInHour" int NOT NULL,
  "estimatedDevStart" date,
  "orderBy" varchar(100) COLLATE NOCASE NOT NULL,
  "thenBy" varchar(100) COLLATE NOCASE NOT NULL,
  "derivationReason" varchar(100) COLLATE NOCASE,
  "derivationApprovalBy" varchar(100) COLLATE NOCASE,
  "derivationApprovalAt" datetime,
  "projectManagerId" varchar(100) COLLATE NOCASE NOT NULL,
  "uatApprovalBy" varchar(100) COLLATE NOCASE,
  "uatApprovalAt" datetime,
  "prdApprovalBy" varchar(100) COLLATE NOCASE,
  "prdApprovalAt" datetime,
  "crQaApprovalBy" varchar(100) COLLATE NOCASE,
  "crQaApprovalAt" datetime,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "closedBy" varchar(100) COLLATE NOCASE,
  "closedDate" datetime,
  "hoursByDay" int NOT NULL,
  "realizedDevStart" date,
  "estimatedUatStart" date,
  "realizedUatStart" date,
  "estimatedPrdStart" date,
  "realizedPrdStart" date,
  "realizedDevEnd" date,
  "realizedUatEnd" date,
  "realizedPrdEnd" date,
  "pctCompleted" decimal(5,2) NOT NULL,
  "projectCostCalcMethodId" int NOT NULL
);

-- project.projectBaseline
CREATE TABLE "projectBaseline" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "projectId" int NOT NULL,
  "snapshotTime" datetime NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "rationale" varchar COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- domain.projectCostCalcMethod
CREATE TABLE "projectCostCalcMethod" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- domain.projectCriticity
CREATE TABLE "projectCriticity" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "acronym" char(3) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "dsabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- domain.projectDifficulty
CREATE TABLE "projectDifficulty" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "acronym" char(3) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "dsabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- lob.projectFile
CREATE TABLE "projectFile" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "projectId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- project.projectQuestionaire
CREATE TABLE "projectQuestionaire" (
  "projectId" int NOT NULL,
  "questionaireId" int NOT NULL,
  PRIMARY KEY ("projectId", "questionaireId")
);

-- domain.projectStatus
CREATE TABLE "projectStatus" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- project.projectStep
CREATE TABLE "projectStep" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "projectId" int,
  "projectStepStatusId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE,
  "startDate" date,
  "endDate" date,
  "note" text COLLATE NOCASE,
  "outstanding" text COLLATE NOCASE,
  "unitTestScript" text COLLATE NOCASE,
  "publish" char(1) COLLATE NOCASE NOT NULL,
  "testeable" char(1) COLLATE NOCASE NOT NULL,
  "calculatedPctCompleted" decimal(5,2) NOT NULL,
  "resourcePctCompleted" decimal(5,2) NOT NULL,
  "estimatedWork" decimal(15,1) NOT NULL,
  "timeUnitId" int NOT NULL,
  "estimatedWorkInHour" decimal(15,1) NOT NULL,
  "estimatedCost" decimal(15,2) NOT NULL,
  "currencyId" int NOT NULL,
  "estimatedCostDate" datetime,
  "estimatedCostRationale" varchar(6000) COLLATE NOCASE,
  "orderBy" int,
  "thenBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "realizedWorkInHour" decimal(15,1) NOT NULL,
  "realizedCost" decimal(15,2) NOT NULL,
  "stepType" char(1) COLLATE NOCASE NOT NULL,
  "isManualSchedule" char(1) COLLATE NOCASE NOT NULL,
  "projectStepCostCalcMethodId" int NOT NULL
);

-- project.projectStepBaseline
CREATE TABLE "projectStepBaseline" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "baselineId" int NOT NULL,
  "projectStepId" int NOT NULL,
  "parentId" int,
  "projectId" int NOT NULL,
  "projectStepStatusId" int NOT NULL,
  "stepType" char(1) COLLATE NOCASE NOT NULL,
  "name" varchar(100) COLLATE NOCASE,
  "startDate" date,
  "endDate" date,
  "isManualSchedule" char(1) COLLATE NOCASE NOT NULL,
  "note" text COLLATE NOCASE,
  "outstanding" text COLLATE NOCASE,
  "unitTestScript" text COLLATE NOCASE,
  "publish" char(1) COLLATE NOCASE NOT NULL,
  "testeable" char(1) COLLATE NOCASE NOT NULL,
  "calculatedPctCompleted" decimal(5,2) NOT NULL,
  "resourcePctCompleted" decimal(5,2) NOT NULL,
  "estimatedWork" decimal(15,1) NOT NULL,
  "timeUnitId" int NOT NULL,
  "estimatedWorkInHour" decimal(15,1) NOT NULL,
  "realizedWorkInHour" decimal(15,1) NOT NULL,
  "estimatedCost" decimal(15,2) NOT NULL,
  "currencyId" int NOT NULL,
  "estimatedCostDate" datetime,
  "estimatedCostRationale" varchar(6000) COLLATE NOCASE,
  "realizedCost" decimal(15,2) NOT NULL,
  "orderBy" int NOT NULL,
  "thenBy" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- lob.projectStepFile
CREATE TABLE "projectStepFile" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "projectStepId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "fileObject" varbinary NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- project.projectStepPredecessor
CREATE TABLE "projectStepPredecessor" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "projectStepId" int NOT NULL,
  "projectId" int NOT NULL,
  "projectStepPredecessorId" int NOT NULL,
  "projectStepTrigger" int NOT NULL,
  "rationale" varchar COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- project.projectStepResource
CREATE TABLE "projectStepResource" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "projectStepId" int NOT NULL,
  "resourceTypeId" int NOT NULL,
  "resourceId" varchar(100) COLLATE NOCASE,
  "supplierTaxId" varchar(20) COLLATE NOCASE,
  "budgetItemId" int,
  "costCenterId" varchar(20) COLLATE NOCASE,
  "isInChargeOfProject" char(1) COLLATE NOCASE NOT NULL,
  "hoursPerDay" int,
  "estimatedWork" decimal(15,1) NOT NULL,
  "timeUnitId" int NOT NULL,
  "estimatedWorkInHour" decimal(15,1) NOT NULL,
  "estimatedCost" decimal(15,2) NOT NULL,
  "currencyId" int NOT NULL,
  "estimatedCostDate" datetime,
  "estimateRationale" varchar COLLATE NOCASE
);

-- project.projectStepTemplate
CREATE TABLE "projectStepTemplate" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "projectTemplateId" int NOT NULL,
  "projectStepStatusId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE,
  "note" text COLLATE NOCASE,
  "outstanding" text COLLATE NOCASE,
  "unitTestScript" text COLLATE NOCASE,
  "publish" char(1) COLLATE NOCASE NOT NULL,
  "testeable" char(1) COLLATE NOCASE NOT NULL,
  "estimatedWork" decimal(15,1) NOT NULL,
  "timeUnitId" int NOT NULL,
  "estimatedWorkInHour" decimal(15,1) NOT NULL,
  "estimatedCost" decimal(15,2) NOT NULL,
  "currencyId" int NOT NULL,
  "orderBy" int NOT NULL,
  "thenBy" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "stepType" char(1) COLLATE NOCASE NOT NULL
);

-- domain.projectStepTrigger
CREATE TABLE "projectStepTrigger" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE,
  "note" text COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- project.projectStepWork
CREATE TABLE "projectStepWork" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "projectStepId" int NOT NULL,
  "testId" int,
  "appointmentDate" date NOT NULL,
  "resourceId" varchar(100) COLLATE NOCASE NOT NULL,
  "projectStepWorkStatusId" int NOT NULL,
  "isFix" char(1) COLLATE NOCASE,
  "usedHours" decimal(15,2) NOT NULL,
  "pctCompleted" decimal(5,2) NOT NULL,
  "note" varchar COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL
);

-- project.projectTemplate
CREATE TABLE "projectTemplate" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "instanceId" int NOT NULL,
  "projectTypeId" int,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE,
  "hoursByDay" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- project.projectTemplateVitalStep
CREATE TABLE "projectTemplateVitalStep" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "projectStepStatusId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE,
  "note" text COLLATE NOCASE,
  "outstanding" text COLLATE NOCASE,
  "unitTestScript" text COLLATE NOCASE,
  "publish" char(1) COLLATE NOCASE NOT NULL,
  "testeable" char(1) COLLATE NOCASE NOT NULL,
  "estimatedWork" decimal(15,1) NOT NULL,
  "timeUnitId" int NOT NULL,
  "estimatedWorkInHour" decimal(15,1) NOT NULL,
  "estimatedCost" decimal(15,2) NOT NULL,
  "currencyId" int NOT NULL,
  "orderBy" int NOT NULL,
  "thenBy" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "stepType" char(1) COLLATE NOCASE NOT NULL
);

-- domain.projectType
CREATE TABLE "projectType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(5,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- core.property
CREATE TABLE "property" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "propKey" varchar(900) COLLATE NOCASE NOT NULL,
  "propValue" varchar(7000) COLLATE NOCASE NOT NULL
);

-- core.questionaire
CREATE TABLE "questionaire" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "jalnetraTableId" int NOT NULL,
  "instanceId" int,
  "isUserCustom" char(1) COLLATE NOCASE NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(2000) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "columns" int NOT NULL,
  "dataSource" varchar(1000) COLLATE NOCASE,
  "dbQuery" varchar(6000) COLLATE NOCASE,
  "ownerId" varchar(100) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- core.questionaireItem
CREATE TABLE "questionaireItem" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "questionaireId" int NOT NULL,
  "questionaireItemTypeId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "value" varchar(1000) COLLATE NOCASE,
  "defaultVal" varchar(1000) COLLATE NOCASE,
  "dataType" int,
  "dataLenght" int,
  "required" char(1) COLLATE NOCASE NOT NULL,
  "validate" char(1) COLLATE NOCASE NOT NULL,
  "htmlCode" varchar(6000) COLLATE NOCASE,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "dataSource" varchar(300) COLLATE NOCASE,
  "dbQuery" varchar(6000) COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- core.questionaireItemAnswer
CREATE TABLE "questionaireItemAnswer" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "questionaireItemId" int NOT NULL,
  "jalnetraTableId" int NOT NULL,
  "instanceId" int,
  "objectId" int NOT NULL,
  "value" varchar(100) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- core.questionaireItemAnswerAudit
CREATE TABLE "questionaireItemAnswerAudit" (
  "id" int NOT NULL,
  "lastModifiedAt" datetime NOT NULL,
  "lastModifiedBy" varchar(100) COLLATE NOCASE NOT NULL,
  "questionaireItemId" int NOT NULL,
  "jalnetraTableId" int NOT NULL,
  "instanceId" int,
  "objectId" int NOT NULL,
  "value" varchar(100) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("id", "lastModifiedAt")
);

-- core.questionaireItemOption
CREATE TABLE "questionaireItemOption" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "questionaireItemId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "value" varchar(100) COLLATE NOCASE NOT NULL,
  "htmlCode" varchar(6000) COLLATE NOCASE,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- core.questionaireItemType
CREATE TABLE "questionaireItemType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- project.release
CREATE TABLE "release" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "projectId" int NOT NULL,
  "projectReleaseStatusId" int NOT NULL,
  "releaseTag" varchar(100) COLLATE NOCASE,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE,
  "sendEmail" char(1) COLLATE NOCASE NOT NULL,
  "emailContent" varchar COLLATE NOCASE,
  "releaseDate" datetime NOT NULL,
  "cvcBranchId" varchar(100) COLLATE NOCASE,
  "cvcTagId" varchar(100) COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "closedBy" varchar(100) COLLATE NOCASE,
  "closedAt" datetime,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- project.releaseContent
CREATE TABLE "releaseContent" (
  "releaseId" int NOT NULL,
  "projectStepId" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("releaseId", "projectStepId")
);

-- project.resourceAbsence
CREATE TABLE "resourceAbsence" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "resourceId" varchar(100) COLLATE NOCASE NOT NULL,
  "startDate" date NOT NULL,
  "endDate" date NOT NULL,
  "note" varchar COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- domain.resourceType
CREATE TABLE "resourceType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "dsabledAt" datetime
);

-- core.staticData
CREATE TABLE "staticData" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(2000) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "dataSource" varchar(1000) COLLATE NOCASE,
  "dbQuery" varchar(6000) COLLATE NOCASE
);

-- core.staticDataValue
CREATE TABLE "staticDataValue" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "staticDataId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "value" varchar(1000) COLLATE NOCASE,
  "defaultVal" char(1) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "displayOrder" int NOT NULL
);

-- core.staticDataValueTranslation
CREATE TABLE "staticDataValueTranslation" (
  "staticDataValueId" int NOT NULL,
  "jalnetraLanguageId" int NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  PRIMARY KEY ("staticDataValueId", "jalnetraLanguageId")
);

-- legacy.supplier
CREATE TABLE "supplier" (
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "locationId" int NOT NULL,
  "originTaxId" varchar(20) COLLATE NOCASE,
  "name" varchar(200) COLLATE NOCASE NOT NULL,
  "fantasyName" varchar(200) COLLATE NOCASE,
  "address" varchar(500) COLLATE NOCASE,
  "zipCode" varchar(20) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("taxId")
);

-- legacy.supplierContact
CREATE TABLE "supplierContact" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "supplierTaxId" varchar(20) COLLATE NOCASE NOT NULL,
  "name" varchar(200) COLLATE NOCASE,
  "jobFunction" varchar(100) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- legacy.supplierContactDevice
CREATE TABLE "supplierContactDevice" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "supplierContactId" int NOT NULL,
  "contactTypeId" int NOT NULL,
  "value" varchar(100) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- project.supportTemplateVitalStep
CREATE TABLE "supportTemplateVitalStep" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "parentId" int,
  "projectStepStatusId" int NOT NULL,
  "stepType" char(1) COLLATE NOCASE NOT NULL,
  "name" varchar(100) COLLATE NOCASE,
  "note" text COLLATE NOCASE,
  "outstanding" text COLLATE NOCASE,
  "unitTestScript" text COLLATE NOCASE,
  "publish" char(1) COLLATE NOCASE NOT NULL,
  "testeable" char(1) COLLATE NOCASE NOT NULL,
  "estimatedWork" decimal(15,1) NOT NULL,
  "timeUnitId" int NOT NULL,
  "estimatedWorkInHour" decimal(15,1) NOT NULL,
  "estimatedCost" decimal(15,2) NOT NULL,
  "currencyId" int NOT NULL,
  "orderBy" int NOT NULL,
  "thenBy" int NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "creationAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- legacy.system
CREATE TABLE "system" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "contractId" int NOT NULL,
  "systemTypeId" int NOT NULL,
  "externalId" varchar(100) COLLATE NOCASE,
  "parentId" int,
  "name" varchar(200) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "reasonOfDecom" varchar(4000) COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- core.systemGroup
CREATE TABLE "systemGroup" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "areaId" int NOT NULL,
  "jalnetraSystemId" int NOT NULL,
  "instanceId" int NOT NULL,
  "parentId" int,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- core.systemMail
CREATE TABLE "systemMail" (
  "idSystemMail" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "recipients" varchar(4000) COLLATE NOCASE NOT NULL,
  "subjectText" varchar(1000) COLLATE NOCASE NOT NULL,
  "body" varchar COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "sendedAt" datetime
);

-- core.systemProfile
CREATE TABLE "systemProfile" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "purpose" varchar(500) COLLATE NOCASE,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- legacy.systemType
CREATE TABLE "systemType" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE,
  "createdAt" datetime,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- core.systemUser
CREATE TABLE "systemUser" (
  "id" varchar(100) COLLATE NOCASE NOT NULL,
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "areaId" int NOT NULL,
  "name" varchar(350) COLLATE NOCASE NOT NULL,
  "lastName" varchar(350) COLLATE NOCASE NOT NULL,
  "pwd" varchar(100) COLLATE NOCASE NOT NULL,
  "pwdExpiresOn" datetime NOT NULL,
  "email" varchar(200) COLLATE NOCASE NOT NULL,
  "extension" varchar(20) COLLATE NOCASE,
  "jobTitle" varchar(200) COLLATE NOCASE NOT NULL,
  "isHeadOfArea" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "resourceTypeId" int,
  "acronym" varchar(10) COLLATE NOCASE,
  "avatar" varchar(500) COLLATE NOCASE,
  "costPerHour" decimal(15,2) NOT NULL,
  PRIMARY KEY ("id")
);

-- core.systemUserPivotFilter
CREATE TABLE "systemUserPivotFilter" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "pivotDatasourceId" int NOT NULL,
  "systemUserId" varchar(100) COLLATE NOCASE NOT NULL,
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(2000) COLLATE NOCASE,
  "c3RenderOption" varchar COLLATE NOCASE NOT NULL,
  "jsonValue" varchar COLLATE NOCASE NOT NULL
);

-- core.systemUserProfile
CREATE TABLE "systemUserProfile" (
  "systemUserId" varchar(100) COLLATE NOCASE NOT NULL,
  "systemProfileId" int NOT NULL,
  PRIMARY KEY ("systemUserId", "systemProfileId")
);

-- core.systemUserProjectStepTree
CREATE TABLE "systemUserProjectStepTree" (
  "systemUserId" varchar(100) COLLATE NOCASE NOT NULL,
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "projectId" int NOT NULL,
  "jsonValue" varchar COLLATE NOCASE NOT NULL,
  PRIMARY KEY ("systemUserId", "taxId", "projectId")
);

-- core.systemUserProperty
CREATE TABLE "systemUserProperty" (
  "systemUserId" varchar(100) COLLATE NOCASE NOT NULL,
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "propKey" varchar(700) COLLATE NOCASE NOT NULL,
  "propValue" varchar(7000) COLLATE NOCASE NOT NULL,
  PRIMARY KEY ("systemUserId", "taxId", "propKey")
);

-- core.systemUserScreenFilter
CREATE TABLE "systemUserScreenFilter" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "jalnetraScreenId" int NOT NULL,
  "systemUserId" varchar(100) COLLATE NOCASE NOT NULL,
  "taxId" varchar(20) COLLATE NOCASE NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(2000) COLLATE NOCASE,
  "jsonValue" varchar COLLATE NOCASE NOT NULL,
  "c3RenderOption" varchar COLLATE NOCASE NOT NULL
);

-- project.test
CREATE TABLE "test" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "releaseId" int NOT NULL,
  "projectStepId" int NOT NULL,
  "issueStatusId" int NOT NULL,
  "issueCriticityId" int NOT NULL,
  "fixingOrder" int NOT NULL,
  "location" varchar(100) COLLATE NOCASE NOT NULL,
  "error" varchar COLLATE NOCASE NOT NULL,
  "answer" varchar COLLATE NOCASE,
  "screenShot" varchar COLLATE NOCASE,
  "sendEmailWhenFixed" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "fixedBy" varchar(100) COLLATE NOCASE,
  "fixedAt" datetime,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "estimatedWork" decimal(15,1) NOT NULL,
  "timeUnitId" int NOT NULL,
  "estimatedWorkInHour" decimal(15,1) NOT NULL,
  "testStatusId" int NOT NULL,
  "pctCompleted" decimal(5,2) NOT NULL
);

-- lob.testFile
CREATE TABLE "testFile" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "testId" int NOT NULL,
  "fileObject" varbinary NOT NULL,
  "name" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar COLLATE NOCASE,
  "fileName" varchar(200) COLLATE NOCASE NOT NULL,
  "mimeType" varchar(100) COLLATE NOCASE NOT NULL,
  "orderBy" int,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime
);

-- dbo.TestFiles (no configuration: the core context maps it by convention, reached through navigation properties)
CREATE TABLE "TestFiles" (
  "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "TestId" int NOT NULL,
  "FileObject" varbinary,
  "Name" nvarchar COLLATE NOCASE,
  "Description" nvarchar COLLATE NOCASE,
  "FileName" nvarchar COLLATE NOCASE,
  "MimeType" nvarchar COLLATE NOCASE,
  "OrderBy" int,
  "CreatedBy" nvarchar COLLATE NOCASE,
  "CreatedAt" datetime NOT NULL,
  "DisabledBy" nvarchar COLLATE NOCASE,
  "DisabledAt" datetime
);

-- domain.testStatus
CREATE TABLE "testStatus" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "acronym" char(3) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  "bgColor" varchar(100) COLLATE NOCASE NOT NULL,
  "chartBgColor" varchar(100) COLLATE NOCASE NOT NULL
);

-- domain.timeUnit
CREATE TABLE "timeUnit" (
  "id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  "title" varchar(100) COLLATE NOCASE NOT NULL,
  "description" varchar(4000) COLLATE NOCASE NOT NULL,
  "acronym" char(3) COLLATE NOCASE NOT NULL,
  "weight" decimal(4,2) NOT NULL,
  "displayOrder" int NOT NULL,
  "active" char(1) COLLATE NOCASE NOT NULL,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "dsabledAt" datetime
);

-- domain.timeUnitConversion
CREATE TABLE "timeUnitConversion" (
  "fromTimeUnitId" int NOT NULL,
  "toTimeUnitId" int NOT NULL,
  "calendarTypeId" int NOT NULL,
  "factor" decimal(15,5) NOT NULL,
  "formula" varchar(2000) COLLATE NOCASE,
  "comment" varchar(1000) COLLATE NOCASE,
  "createdBy" varchar(100) COLLATE NOCASE NOT NULL,
  "createdAt" datetime NOT NULL,
  "disabledBy" varchar(100) COLLATE NOCASE,
  "disabledAt" datetime,
  PRIMARY KEY ("fromTimeUnitId", "toTimeUnitId", "calendarTypeId")
);

-- core.systemCache: SystemCacheConfiguration (registered in no context); SystemCacheRepository reads and
-- writes it through Dapper as core.SystemCache (PropKey, PropValue, PropExpiresOn; SQLite names ignore case).
CREATE TABLE "systemCache" (
  "propKey" varchar(900) COLLATE NOCASE NOT NULL PRIMARY KEY,
  "propValue" text COLLATE NOCASE NOT NULL,
  "propExpiresOn" datetime NOT NULL
);

-- project.vwTestReleaseView (VwTestReleaseViewConfiguration): the tests (issues) of the releases with their status,
-- criticity, time unit, step node name, step resources and user names.
CREATE VIEW vwTestReleaseView AS
WITH RECURSIVE names(id, nodeName, depth) AS (
  SELECT id, coalesce(name, ''), 0 FROM projectStep WHERE parentId IS NULL
  UNION ALL
  SELECT s.id, n.nodeName || ' / ' || coalesce(s.name, ''), n.depth + 1 FROM projectStep s JOIN names n ON s.parentId = n.id
   WHERE n.depth < 100
)
SELECT t.id AS id,
       t.releaseId AS releaseId,
       t.projectStepId AS projectStepId,
       n.nodeName AS projectStepNodeName,
       t.issueStatusId AS issueStatusId,
       coalesce(ist.title, '') AS issueStatusTitle,
       coalesce(ist.bgColor, '') AS issueStatusBgColor,
       t.testStatusId AS testStatusId,
       coalesce(ts.title, '') AS testStatusTitle,
       coalesce(ts.bgColor, '') AS testStatusBgColor,
       t.issueCriticityId AS issueCriticityId,
       coalesce(ic.title, '') AS issueCriticityTitle,
       coalesce(ic.acronym, '') AS issueCriticityAcronym,
       coalesce(ic.displayOrder, 0) AS issueCriticityDisplayOrder,
       coalesce(ic.bgColor, '') AS issueCriticityBgColor,
       t.fixingOrder AS fixingOrder,
       t.location AS location,
       t.error AS error,
       t.answer AS answer,
       (SELECT group_concat(coalesce((SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = r.resourceId), (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId), ', ') FROM projectStepResource r WHERE r.projectStepId = t.projectStepId) AS projectStepResourceName,
       t.screenShot AS screenShot,
       t.sendEmailWhenFixed AS sendEmailWhenFixed,
       t.estimatedWork AS estimatedWork,
       t.timeUnitId AS timeUnitId,
       coalesce(tu.title, '') AS timeUnitTitle,
       t.estimatedWorkInHour AS estimatedWorkInHour,
       t.createdBy AS createdBy,
       t.createdAt AS createdAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = t.createdBy) AS createdByName,
       t.fixedBy AS fixedBy,
       t.fixedAt AS fixedAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = t.fixedBy) AS fixedByName,
       t.disabledBy AS disabledBy,
       t.disabledAt AS disabledAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = t.disabledBy) AS disabledByName
  FROM test t
  LEFT JOIN names n ON n.id = t.projectStepId
  LEFT JOIN projectStatus ist ON ist.id = t.issueStatusId
  LEFT JOIN testStatus ts ON ts.id = t.testStatusId
  LEFT JOIN issueCriticity ic ON ic.id = t.issueCriticityId
  LEFT JOIN timeUnit tu ON tu.id = t.timeUnitId;

-- project.vwResourceAbsenceView (VwResourceAbsenceViewConfiguration, ResourceAbsenceRepository): the absences not
-- deleted, with the user's name, contact data and area.
CREATE VIEW vwResourceAbsenceView AS
SELECT ra.id AS id,
       ra.resourceId AS resourceId,
       ra.startDate AS startDate,
       ra.endDate AS endDate,
       ra.note AS note,
       coalesce(u.name || ' ' || u.lastName, ra.resourceId) AS resoureFullName,
       coalesce(u.email, '') AS email,
       u.extension AS extension,
       coalesce(u.jobTitle, '') AS jobTitle,
       coalesce(u.areaId, 0) AS areaId,
       coalesce(a.name, '') AS areaName
  FROM resourceAbsence ra
  LEFT JOIN systemUser u ON u.id = ra.resourceId
  LEFT JOIN area a ON a.id = u.areaId
 WHERE ra.disabledAt IS NULL;

-- project.vwProjectViewDrillDown (ProjectRepository, dynamic): open projects (not deleted, not closed), one flat row each.
CREATE VIEW vwProjectViewDrillDown AS
SELECT p.id AS projectId,
       p.title AS title,
       p.parentId AS parentId,
       i.name AS instanceName,
       a.name AS areaName,
       sy.name AS systemName,
       cc.name AS costCenterName,
       pc.title AS criticity,
       pd.title AS difficulty,
       ps.title AS status,
       pt.title AS type,
       p.projectManagerId AS projectManagerId,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.projectManagerId) AS projectManagerName,
       p.target AS target,
       p.estimatedDevStart AS estimatedDevStart,
       p.realizedDevStart AS realizedDevStart,
       p.realizedDevEnd AS realizedDevEnd,
       p.estimatedUatStart AS estimatedUatStart,
       p.realizedUatStart AS realizedUatStart,
       p.realizedUatEnd AS realizedUatEnd,
       p.estimatedPrdStart AS estimatedPrdStart,
       p.realizedPrdStart AS realizedPrdStart,
       p.realizedPrdEnd AS realizedPrdEnd,
       p.estimatedEffortInHour AS estimatedEffortInHour,
       p.realizedEffortInHour AS realizedEffortInHour,
       p.pctCompleted AS pctCompleted,
       p.createdBy AS createdBy,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.createdBy) AS createdByName,
       p.createdAt AS createdAt,
       CAST(strftime('%Y', p.createdAt) AS INTEGER) AS createdYear,
       CAST(strftime('%m', p.createdAt) AS INTEGER) AS createdMonth
  FROM project p
  LEFT JOIN instance i ON i.id = p.instanceId
  LEFT JOIN area a ON a.id = p.areaId
  LEFT JOIN system sy ON sy.id = p.systemId
  LEFT JOIN costCenter cc ON cc.id = p.costCenterId
  LEFT JOIN projectCriticity pc ON pc.id = p.projectCriticityId
  LEFT JOIN projectDifficulty pd ON pd.id = p.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
  LEFT JOIN projectType pt ON pt.id = p.projectTypeId
 WHERE p.disabledAt IS NULL AND NOT (ps.title LIKE '%Stopped%' OR ps.title LIKE '%Moved%' OR ps.title LIKE '%Deleted%'
        OR (ps.title LIKE '%Completed%' AND p.closedDate IS NOT NULL));

-- project.vwProjectClosedViewDrillDown: closed projects (Stopped, Moved, Deleted, or Completed with closedDate).
CREATE VIEW vwProjectClosedViewDrillDown AS
SELECT p.id AS projectId,
       p.title AS title,
       p.parentId AS parentId,
       i.name AS instanceName,
       a.name AS areaName,
       sy.name AS systemName,
       cc.name AS costCenterName,
       pc.title AS criticity,
       pd.title AS difficulty,
       ps.title AS status,
       pt.title AS type,
       p.projectManagerId AS projectManagerId,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.projectManagerId) AS projectManagerName,
       p.target AS target,
       p.estimatedDevStart AS estimatedDevStart,
       p.realizedDevStart AS realizedDevStart,
       p.realizedDevEnd AS realizedDevEnd,
       p.estimatedUatStart AS estimatedUatStart,
       p.realizedUatStart AS realizedUatStart,
       p.realizedUatEnd AS realizedUatEnd,
       p.estimatedPrdStart AS estimatedPrdStart,
       p.realizedPrdStart AS realizedPrdStart,
       p.realizedPrdEnd AS realizedPrdEnd,
       p.estimatedEffortInHour AS estimatedEffortInHour,
       p.realizedEffortInHour AS realizedEffortInHour,
       p.pctCompleted AS pctCompleted,
       p.createdBy AS createdBy,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.createdBy) AS createdByName,
       p.createdAt AS createdAt,
       CAST(strftime('%Y', p.createdAt) AS INTEGER) AS createdYear,
       CAST(strftime('%m', p.createdAt) AS INTEGER) AS createdMonth,
       p.closedBy AS closedBy,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.closedBy) AS closedByName,
       p.closedDate AS closedDate,
       CAST(strftime('%Y', p.closedDate) AS INTEGER) AS closedYear,
       CAST(strftime('%m', p.closedDate) AS INTEGER) AS closedMonth,
       CAST(julianday(date(coalesce(p.closedDate, p.disabledAt))) - julianday(date(p.createdAt)) AS INTEGER) AS daysAlive
  FROM project p
  LEFT JOIN instance i ON i.id = p.instanceId
  LEFT JOIN area a ON a.id = p.areaId
  LEFT JOIN system sy ON sy.id = p.systemId
  LEFT JOIN costCenter cc ON cc.id = p.costCenterId
  LEFT JOIN projectCriticity pc ON pc.id = p.projectCriticityId
  LEFT JOIN projectDifficulty pd ON pd.id = p.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
  LEFT JOIN projectType pt ON pt.id = p.projectTypeId
 WHERE (ps.title LIKE '%Stopped%' OR ps.title LIKE '%Moved%' OR ps.title LIKE '%Deleted%'
        OR (ps.title LIKE '%Completed%' AND p.closedDate IS NOT NULL));

-- project.vwSupportClosedViewDrillDown: closed support projects (type title contains "Support").
CREATE VIEW vwSupportClosedViewDrillDown AS
SELECT p.id AS projectId,
       p.title AS title,
       p.parentId AS parentId,
       i.name AS instanceName,
       a.name AS areaName,
       sy.name AS systemName,
       cc.name AS costCenterName,
       pc.title AS criticity,
       pd.title AS difficulty,
       ps.title AS status,
       pt.title AS type,
       p.projectManagerId AS projectManagerId,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.projectManagerId) AS projectManagerName,
       p.target AS target,
       p.estimatedDevStart AS estimatedDevStart,
       p.realizedDevStart AS realizedDevStart,
       p.realizedDevEnd AS realizedDevEnd,
       p.estimatedUatStart AS estimatedUatStart,
       p.realizedUatStart AS realizedUatStart,
       p.realizedUatEnd AS realizedUatEnd,
       p.estimatedPrdStart AS estimatedPrdStart,
       p.realizedPrdStart AS realizedPrdStart,
       p.realizedPrdEnd AS realizedPrdEnd,
       p.estimatedEffortInHour AS estimatedEffortInHour,
       p.realizedEffortInHour AS realizedEffortInHour,
       p.pctCompleted AS pctCompleted,
       p.createdBy AS createdBy,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.createdBy) AS createdByName,
       p.createdAt AS createdAt,
       CAST(strftime('%Y', p.createdAt) AS INTEGER) AS createdYear,
       CAST(strftime('%m', p.createdAt) AS INTEGER) AS createdMonth,
       p.closedBy AS closedBy,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.closedBy) AS closedByName,
       p.closedDate AS closedDate,
       CAST(strftime('%Y', p.closedDate) AS INTEGER) AS closedYear,
       CAST(strftime('%m', p.closedDate) AS INTEGER) AS closedMonth,
       CAST(julianday(date(coalesce(p.closedDate, p.disabledAt))) - julianday(date(p.createdAt)) AS INTEGER) AS daysAlive
  FROM project p
  LEFT JOIN instance i ON i.id = p.instanceId
  LEFT JOIN area a ON a.id = p.areaId
  LEFT JOIN system sy ON sy.id = p.systemId
  LEFT JOIN costCenter cc ON cc.id = p.costCenterId
  LEFT JOIN projectCriticity pc ON pc.id = p.projectCriticityId
  LEFT JOIN projectDifficulty pd ON pd.id = p.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
  LEFT JOIN projectType pt ON pt.id = p.projectTypeId
 WHERE (ps.title LIKE '%Stopped%' OR ps.title LIKE '%Moved%' OR ps.title LIKE '%Deleted%'
        OR (ps.title LIKE '%Completed%' AND p.closedDate IS NOT NULL)) AND EXISTS (SELECT 1 FROM projectType spt WHERE spt.id = p.projectTypeId AND spt.title LIKE '%Support%');

-- project.vwProjectStepViewDrillDown (ProjectStepRepository, dynamic): the steps (not deleted) of open projects.
CREATE VIEW vwProjectStepViewDrillDown AS
WITH RECURSIVE names(id, nodeName, depth) AS (
  SELECT id, coalesce(name, ''), 0 FROM projectStep WHERE parentId IS NULL
  UNION ALL
  SELECT s.id, n.nodeName || ' / ' || coalesce(s.name, ''), n.depth + 1 FROM projectStep s JOIN names n ON s.parentId = n.id
   WHERE n.depth < 100
)
SELECT s.id AS projectStepId,
       s.parentId AS parentStepId,
       n.nodeName AS projectStepNodeName,
       s.name AS stepName,
       s.stepType AS stepType,
       sst.title AS stepStatus,
       s.startDate AS startDate,
       s.endDate AS endDate,
       s.estimatedWorkInHour AS estimatedWorkInHour,
       s.realizedWorkInHour AS realizedWorkInHour,
       s.estimatedCost AS estimatedCost,
       s.realizedCost AS realizedCost,
       s.calculatedPctCompleted AS calculatedPctCompleted,
       s.resourcePctCompleted AS resourcePctCompleted,
       (SELECT group_concat(coalesce((SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = r.resourceId), (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId), ', ') FROM projectStepResource r WHERE r.projectStepId = s.id) AS resources,
       p.id AS projectId,
       p.title AS projectTitle,
       ps.title AS projectStatus,
       pt.title AS projectType,
       pc.title AS projectCriticity,
       i.name AS instanceName,
       a.name AS areaName,
       p.projectManagerId AS projectManagerId,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.projectManagerId) AS projectManagerName,
       p.closedDate AS projectClosedDate
  FROM projectStep s
  JOIN project p ON p.id = s.projectId
  LEFT JOIN names n ON n.id = s.id
  LEFT JOIN projectStatus sst ON sst.id = s.projectStepStatusId
  LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
  LEFT JOIN projectType pt ON pt.id = p.projectTypeId
  LEFT JOIN projectCriticity pc ON pc.id = p.projectCriticityId
  LEFT JOIN instance i ON i.id = p.instanceId
  LEFT JOIN area a ON a.id = p.areaId
 WHERE s.disabledAt IS NULL
   AND p.disabledAt IS NULL AND NOT (ps.title LIKE '%Stopped%' OR ps.title LIKE '%Moved%' OR ps.title LIKE '%Deleted%'
        OR (ps.title LIKE '%Completed%' AND p.closedDate IS NOT NULL));

-- project.vwProjectStepClosedViewDrillDown: the steps (not deleted) of closed projects.
CREATE VIEW vwProjectStepClosedViewDrillDown AS
WITH RECURSIVE names(id, nodeName, depth) AS (
  SELECT id, coalesce(name, ''), 0 FROM projectStep WHERE parentId IS NULL
  UNION ALL
  SELECT s.id, n.nodeName || ' / ' || coalesce(s.name, ''), n.depth + 1 FROM projectStep s JOIN names n ON s.parentId = n.id
   WHERE n.depth < 100
)
SELECT s.id AS projectStepId,
       s.parentId AS parentStepId,
       n.nodeName AS projectStepNodeName,
       s.name AS stepName,
       s.stepType AS stepType,
       sst.title AS stepStatus,
       s.startDate AS startDate,
       s.endDate AS endDate,
       s.estimatedWorkInHour AS estimatedWorkInHour,
       s.realizedWorkInHour AS realizedWorkInHour,
       s.estimatedCost AS estimatedCost,
       s.realizedCost AS realizedCost,
       s.calculatedPctCompleted AS calculatedPctCompleted,
       s.resourcePctCompleted AS resourcePctCompleted,
       (SELECT group_concat(coalesce((SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = r.resourceId), (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId), ', ') FROM projectStepResource r WHERE r.projectStepId = s.id) AS resources,
       p.id AS projectId,
       p.title AS projectTitle,
       ps.title AS projectStatus,
       pt.title AS projectType,
       pc.title AS projectCriticity,
       i.name AS instanceName,
       a.name AS areaName,
       p.projectManagerId AS projectManagerId,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.projectManagerId) AS projectManagerName,
       p.closedDate AS projectClosedDate
  FROM projectStep s
  JOIN project p ON p.id = s.projectId
  LEFT JOIN names n ON n.id = s.id
  LEFT JOIN projectStatus sst ON sst.id = s.projectStepStatusId
  LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
  LEFT JOIN projectType pt ON pt.id = p.projectTypeId
  LEFT JOIN projectCriticity pc ON pc.id = p.projectCriticityId
  LEFT JOIN instance i ON i.id = p.instanceId
  LEFT JOIN area a ON a.id = p.areaId
 WHERE s.disabledAt IS NULL
   AND (ps.title LIKE '%Stopped%' OR ps.title LIKE '%Moved%' OR ps.title LIKE '%Deleted%'
        OR (ps.title LIKE '%Completed%' AND p.closedDate IS NOT NULL));

-- project.vwProjectStepWorkViewDrillDown (ProjectStepWorkRepository, dynamic): the work entries with step, project and
-- resource.
CREATE VIEW vwProjectStepWorkViewDrillDown AS
WITH RECURSIVE names(id, nodeName, depth) AS (
  SELECT id, coalesce(name, ''), 0 FROM projectStep WHERE parentId IS NULL
  UNION ALL
  SELECT s.id, n.nodeName || ' / ' || coalesce(s.name, ''), n.depth + 1 FROM projectStep s JOIN names n ON s.parentId = n.id
   WHERE n.depth < 100
)
SELECT w.id AS projectStepWorkId,
       w.appointmentDate AS appointmentDate,
       CAST(strftime('%Y', w.appointmentDate) AS INTEGER) AS appointmentYear,
       CAST(strftime('%m', w.appointmentDate) AS INTEGER) AS appointmentMonth,
       w.resourceId AS resourceId,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = w.resourceId) AS resourceName,
       (SELECT ua.name FROM systemUser u JOIN area ua ON ua.id = u.areaId WHERE u.id = w.resourceId) AS resourceAreaName,
       w.usedHours AS usedHours,
       w.pctCompleted AS pctCompleted,
       ws.title AS workStatus,
       CASE WHEN w.isFix = 'Y' OR w.testId IS NOT NULL THEN 'Y' ELSE 'N' END AS isFix,
       w.testId AS testId,
       w.note AS note,
       s.id AS projectStepId,
       s.name AS stepName,
       n.nodeName AS projectStepNodeName,
       p.id AS projectId,
       p.title AS projectTitle,
       ps.title AS projectStatus,
       pt.title AS projectType,
       i.name AS instanceName,
       a.name AS areaName
  FROM projectStepWork w
  JOIN projectStep s ON s.id = w.projectStepId
  LEFT JOIN names n ON n.id = s.id
  LEFT JOIN project p ON p.id = s.projectId
  LEFT JOIN projectStatus ws ON ws.id = w.projectStepWorkStatusId
  LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
  LEFT JOIN projectType pt ON pt.id = p.projectTypeId
  LEFT JOIN instance i ON i.id = p.instanceId
  LEFT JOIN area a ON a.id = p.areaId;

-- demand.vwLastPrioritizationItemView (VwLastPrioritizationItemViewConfiguration; PrioritizationItemRepository, also
-- dynamic): the items (not deleted) of the latest meeting (not deleted) of each area; financial indicators are the
-- answers to the item's questionnaire items named like CAPEX, EVA, NPV, ...
CREATE VIEW vwLastPrioritizationItemView AS
WITH lastMeeting AS (
  SELECT m.*, ROW_NUMBER() OVER (PARTITION BY m.areaId ORDER BY m.meetingDate DESC, m.id DESC) AS rk
    FROM prioritization m
   WHERE m.disabledAt IS NULL AND m.meetingStatusId <> 5
)
SELECT m.id AS prioritizationId,
       m.areaId AS prioritizationAreaId,
       coalesce(ar.name, '') AS prioritizationAreaName,
       m.instanceId AS prioritizationInstanceId,
       i.name AS prioritizationInstanceName,
       m.meetingStatusId AS meetingStatusId,
       coalesce(ms.title, '') AS meetingStatusName,
       m.scope AS scope,
       m.meetingDate AS meetingDate,
       CAST(julianday(date('now', 'localtime')) - julianday(date(m.meetingDate)) AS INTEGER) AS daysSinceLastMeeting,
       m.location AS location,
       m.createdBy AS prioritizationCreatedBy,
       m.createdAt AS prioritizationCreatedAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = m.createdBy) AS prioritizationCreatedByName,
       m.agreedBy AS agreedBy,
       m.agreedAt AS agreedAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = m.agreedBy) AS agreedByName,
       m.disabledBy AS prioritizationDisabledBy,
       m.disabledAt AS prioritizationDisabledAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = m.disabledBy) AS prioritizationDisabledByName,
       pi.id AS prioritizationItemId,
       pi.projectCriticityId AS prioritizationItemCriticityId,
       coalesce(pc.title, '') AS prioritizationItemCriticityTitle,
       coalesce(pc.bgColor, '') AS prioritizationItemCriticityBgColor,
       coalesce(pc.displayOrder, 0) AS prioritizationItemCriticityDisplayOrder,
       pi.projectDifficultyId AS prioritizationItemDifficultyId,
       coalesce(pd.title, '') AS prioritizationItemDifficultyTitle,
       coalesce(pd.bgColor, '') AS prioritizationItemDifficultyBgColor,
       coalesce(pd.displayOrder, 0) AS prioritizationItemDifficultyDisplayOrder,
       pi.projectStatusId AS prioritizationItemStatusId,
       coalesce(ps.title, '') AS prioritizationItemStatusTitle,
       coalesce(ps.bgColor, '') AS prioritizationItemStatusBgColor,
       coalesce(ps.displayOrder, 0) AS prioritizationItemStatusDisplayOrder,
       pi.projectTypeId AS prioritizationItemProjectTypeId,
       coalesce(pt.title, '') AS prioritizationItemTypeTitle,
       coalesce(pt.bgColor, '') AS prioritizationItemTypeBgColor,
       coalesce(pt.displayOrder, 0) AS prioritizationItemTypeDisplayOrder,
       pi.title AS prioritizationItemTitle,
       '<span title="' || replace(replace(coalesce(pi.description, ''), '&', '&amp;'), '"', '&quot;') || '">'
         || replace(replace(coalesce(pi.title, ''), '&', '&amp;'), '<', '&lt;') || '</span>' AS prioritizationItemTitleHtml,
       pi.description AS prioritizationItemDescription,
       pi.perpetual AS prioritizationItemPerpetual,
       pi.areaPriority AS prioritizationItemAreaPriority,
       pi.target AS prioritizationItemTarget,
       CAST(julianday(date(pi.target)) - julianday(date('now', 'localtime')) AS INTEGER) AS prioritizationItemDaysUntilTarget,
       pi.closedBy AS prioritizationItemClosedBy,
       pi.closedDate AS prioritizationItemClosedAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = pi.closedBy) AS prioritizationItemClosedByName,
       pi.estimatedLossAmount AS prioritizationItemEstimatedLossAmount,
       pi.notifyRiskControl AS prioritizationItemNotifyRiskControl,
       pi.riskControlAcknowledge AS prioritizationItemRiskControlAcknowledge,
       pi.createdBy AS prioritizationItemCreatedBy,
       pi.createdAt AS prioritizationItemCreatedAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = pi.createdBy) AS prioritizationItemCreatedByName,
       pi.disabledBy AS prioritizationItemDisabledBy,
       pi.disabledAt AS prioritizationItemDisabledAt,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = pi.disabledBy) AS prioritizationItemDisabledByName,
       pi.originalPItemId AS prioritizationItemOriginalPItemId,
       pi.lastPItemId AS prioritizationItemLastPItemId,
       (SELECT r.resourceTypeId FROM prioritizationItemResource r WHERE r.prioritizationItemId = pi.id
          ORDER BY CASE WHEN r.isInChargeOfProject = 'Y' THEN 0 ELSE 1 END, r.id LIMIT 1) AS prioritizationItemResourceTypeId,
       (SELECT rt.title FROM resourceType rt WHERE rt.id = (SELECT r.resourceTypeId FROM prioritizationItemResource r WHERE r.prioritizationItemId = pi.id
          ORDER BY CASE WHEN r.isInChargeOfProject = 'Y' THEN 0 ELSE 1 END, r.id LIMIT 1)) AS prioritizationItemResourceTypeTitle,
       (SELECT coalesce((SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = r.resourceId),
                   (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId)
           FROM prioritizationItemResource r WHERE r.prioritizationItemId = pi.id
          ORDER BY CASE WHEN r.isInChargeOfProject = 'Y' THEN 0 ELSE 1 END, r.id LIMIT 1) AS prioritizationItemResourceName,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%CAPEX%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsCapex,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%EVA%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsEva,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%NPV%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsNpv,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%OPEX%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsOpex,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%PAYBACK%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsPayback,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%ROA%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsRoa,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%ROE%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsRoe,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%ROI%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsRoi,
       (SELECT a.value FROM questionaireItemAnswer a
           JOIN questionaireItem qi ON qi.id = a.questionaireItemId
           JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE '%prioritizationitem'
          WHERE a.objectId = pi.id AND a.disabledAt IS NULL AND upper(qi.name) LIKE '%TIR%'
          ORDER BY a.id DESC LIMIT 1) AS prioritizationItemFinancialIndicatorsTir,
       pi.id AS objectId,
       (SELECT min(jt.id) FROM jalnetraTable jt WHERE lower(jt.name) LIKE '%prioritizationitem') AS jalnetraTableId
  FROM lastMeeting m
  JOIN prioritizationItem pi ON pi.prioritizationId = m.id
  LEFT JOIN area ar ON ar.id = m.areaId
  LEFT JOIN instance i ON i.id = m.instanceId
  LEFT JOIN meetingStatus ms ON ms.id = m.meetingStatusId
  LEFT JOIN projectCriticity pc ON pc.id = pi.projectCriticityId
  LEFT JOIN projectDifficulty pd ON pd.id = pi.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = pi.projectStatusId
  LEFT JOIN projectType pt ON pt.id = pi.projectTypeId
 WHERE m.rk = 1 AND pi.disabledAt IS NULL;

-- demand.vwLastPrioritizationItemViewDrillDown (dynamic): the rows of vwLastPrioritizationItemView flattened, one per
-- item and resource.
CREATE VIEW vwLastPrioritizationItemViewDrillDown AS
WITH lastMeeting AS (
  SELECT m.*, ROW_NUMBER() OVER (PARTITION BY m.areaId ORDER BY m.meetingDate DESC, m.id DESC) AS rk
    FROM prioritization m
   WHERE m.disabledAt IS NULL AND m.meetingStatusId <> 5
)
SELECT m.id AS prioritizationId,
       coalesce(ar.name, '') AS areaName,
       i.name AS instanceName,
       ms.title AS meetingStatus,
       m.scope AS scope,
       m.meetingDate AS meetingDate,
       pi.id AS prioritizationItemId,
       pi.title AS title,
       pc.title AS criticity,
       pd.title AS difficulty,
       ps.title AS status,
       pt.title AS type,
       pi.areaPriority AS areaPriority,
       pi.perpetual AS perpetual,
       pi.target AS target,
       pi.estimatedLossAmount AS estimatedLossAmount,
       pi.closedDate AS closedDate,
       rt.title AS resourceType,
       coalesce((SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = r.resourceId),
                (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId) AS resourceName,
       r.isInChargeOfProject AS isInChargeOfProject,
       r.estimatedWorkInHour AS estimatedWorkInHour,
       r.estimatedCost AS estimatedCost,
       (SELECT group_concat(sy.name, ', ') FROM prioritizationItemSystem x JOIN system sy ON sy.id = x.systemId
         WHERE x.prioritizationItemId = pi.id AND x.disabledAt IS NULL) AS systems,
       (SELECT group_concat(ca.name, ', ') FROM prioritizationItemCrossArea x JOIN area ca ON ca.id = x.areaId
         WHERE x.prioritizationItemId = pi.id) AS crossAreas,
       (SELECT group_concat(p.id || ' - ' || coalesce(p.title, ''), ', ') FROM prioritizationItemProject x JOIN project p ON p.id = x.projectId
         WHERE x.prioritizationItemId = pi.id) AS projects
  FROM lastMeeting m
  JOIN prioritizationItem pi ON pi.prioritizationId = m.id
  LEFT JOIN area ar ON ar.id = m.areaId
  LEFT JOIN instance i ON i.id = m.instanceId
  LEFT JOIN meetingStatus ms ON ms.id = m.meetingStatusId
  LEFT JOIN projectCriticity pc ON pc.id = pi.projectCriticityId
  LEFT JOIN projectDifficulty pd ON pd.id = pi.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = pi.projectStatusId
  LEFT JOIN projectType pt ON pt.id = pi.projectTypeId
  LEFT JOIN prioritizationItemResource r ON r.prioritizationItemId = pi.id
  LEFT JOIN resourceType rt ON rt.id = r.resourceTypeId
 WHERE m.rk = 1 AND pi.disabledAt IS NULL;

-- demand.vwMovedPrioritizationItemView (dynamic): the items moved (converted) into projects, one row per item and project.
CREATE VIEW vwMovedPrioritizationItemView AS
SELECT pi.id AS prioritizationItemId,
       pi.title AS prioritizationItemTitle,
       m.id AS prioritizationId,
       m.meetingDate AS meetingDate,
       coalesce(ar.name, '') AS areaName,
       i.name AS instanceName,
       pc.title AS criticity,
       pt.title AS type,
       x.createdBy AS movedBy,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = x.createdBy) AS movedByName,
       x.createdAt AS movedAt,
       p.id AS projectId,
       p.title AS projectTitle,
       pst.title AS projectStatus,
       p.pctCompleted AS projectPctCompleted,
       p.projectManagerId AS projectManagerId,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.projectManagerId) AS projectManagerName,
       CAST(julianday(date(x.createdAt)) - julianday(date(pi.createdAt)) AS INTEGER) AS daysUntilMoved
  FROM prioritizationItemProject x
  JOIN prioritizationItem pi ON pi.id = x.prioritizationItemId
  JOIN prioritization m ON m.id = pi.prioritizationId
  JOIN project p ON p.id = x.projectId
  LEFT JOIN area ar ON ar.id = m.areaId
  LEFT JOIN instance i ON i.id = m.instanceId
  LEFT JOIN projectCriticity pc ON pc.id = pi.projectCriticityId
  LEFT JOIN projectType pt ON pt.id = pi.projectTypeId
  LEFT JOIN projectStatus pst ON pst.id = p.projectStatusId
 WHERE pi.disabledAt IS NULL;

-- demand.vwMovedPrioritizationItemViewDrillDown (dynamic): vwMovedPrioritizationItemView with more columns.
CREATE VIEW vwMovedPrioritizationItemViewDrillDown AS
SELECT pi.id AS prioritizationItemId,
       pi.title AS prioritizationItemTitle,
       m.id AS prioritizationId,
       m.meetingDate AS meetingDate,
       coalesce(ar.name, '') AS areaName,
       i.name AS instanceName,
       pc.title AS criticity,
       pt.title AS type,
       x.createdBy AS movedBy,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = x.createdBy) AS movedByName,
       x.createdAt AS movedAt,
       p.id AS projectId,
       p.title AS projectTitle,
       pst.title AS projectStatus,
       p.pctCompleted AS projectPctCompleted,
       p.projectManagerId AS projectManagerId,
       (SELECT u.name || ' ' || u.lastName FROM systemUser u WHERE u.id = p.projectManagerId) AS projectManagerName,
       CAST(julianday(date(x.createdAt)) - julianday(date(pi.createdAt)) AS INTEGER) AS daysUntilMoved,
       CAST(strftime('%Y', x.createdAt) AS INTEGER) AS movedYear,
       CAST(strftime('%m', x.createdAt) AS INTEGER) AS movedMonth,
       pd.title AS difficulty,
       ps.title AS itemStatus,
       pi.areaPriority AS areaPriority,
       pi.estimatedLossAmount AS estimatedLossAmount,
       p.estimatedEffortInHour AS projectEstimatedEffortInHour,
       p.realizedEffortInHour AS projectRealizedEffortInHour,
       p.closedDate AS projectClosedDate
  FROM prioritizationItemProject x
  JOIN prioritizationItem pi ON pi.id = x.prioritizationItemId
  JOIN prioritization m ON m.id = pi.prioritizationId
  JOIN project p ON p.id = x.projectId
  LEFT JOIN area ar ON ar.id = m.areaId
  LEFT JOIN instance i ON i.id = m.instanceId
  LEFT JOIN projectCriticity pc ON pc.id = pi.projectCriticityId
  LEFT JOIN projectType pt ON pt.id = pi.projectTypeId
  LEFT JOIN projectStatus pst ON pst.id = p.projectStatusId
  LEFT JOIN projectDifficulty pd ON pd.id = pi.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = pi.projectStatusId
 WHERE pi.disabledAt IS NULL;

-- Reference rows whose ids the code names: the meeting statuses of Domain.Enums.MeetingStatus, the prioritization
-- score kinds of EnumDemandPrioritizationScore, the resource types 1-4 (1 and 2 people, 3 and 4 suppliers) and the
-- project statuses of Domain.Enums.ProjectStatus at their ids, in workflow order (the step-work panel lists ids up to
-- Completed's, releases from Completed's on are closed), titled as the services look them up.
INSERT INTO meetingStatus (id, title, description, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) VALUES
 (1, 'DRAFT', 'Draft', 1, 1, 'Y', 'seed', '2020-01-01 00:00:00', '#eee', '#eee'), (2, 'UNDER APPROVAL', 'Pending', 1, 2, 'Y', 'seed', '2020-01-01 00:00:00', '#ee0', '#ee0'),
 (3, 'REJECTED', 'Rejected', 1, 3, 'Y', 'seed', '2020-01-01 00:00:00', '#e00', '#e00'), (4, 'OFFICIAL', 'Approved', 1, 4, 'Y', 'seed', '2020-01-01 00:00:00', '#0e0', '#0e0'),
 (5, 'DELETED', 'Voided', 1, 5, 'Y', 'seed', '2020-01-01 00:00:00', '#000', '#000');
INSERT INTO prioritizationScore (id, title, description, acronym, weight, displayOrder, active, createdBy, createdAt) VALUES
 (1, 'Instance Owner', 'Instance owner', 'IOW', 1, 1, 'Y', 'seed', '2020-01-01 00:00:00'), (2, 'Committee', 'Committee', 'COM', 1, 2, 'Y', 'seed', '2020-01-01 00:00:00');
INSERT INTO resourceType (id, title, description, weight, displayOrder, active, createdBy, createdAt) VALUES
 (1, 'CTC', 'Employee', 1, 1, 'Y', 'seed', '2020-01-01 00:00:00'), (2, 'RTC', 'Contractor', 1, 2, 'Y', 'seed', '2020-01-01 00:00:00'),
 (3, 'Supplier', 'Supplier', 1, 3, 'Y', 'seed', '2020-01-01 00:00:00'), (4, 'Supplier team', 'Supplier team', 1, 4, 'Y', 'seed', '2020-01-01 00:00:00');
INSERT INTO projectStatus (id, title, description, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) VALUES
 (1, 'Not Started', 'Not Started', 1, 1, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'), (2, 'In Progress', 'In Progress', 1, 2, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'),
 (3, 'On hold', 'On hold', 1, 3, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'), (4, 'Waiting', 'Waiting', 1, 4, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'),
 (5, 'Completed', 'Completed', 1, 5, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'), (6, 'Under Approval', 'Under Approval', 1, 6, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'),
 (7, 'Approved', 'Approved', 1, 7, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'), (8, 'Rejected', 'Rejected', 1, 8, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'),
 (9, 'Moved', 'Moved', 1, 9, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'), (10, 'Stopped', 'Stopped', 1, 10, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999'),
 (11, 'Deleted', 'Deleted', 1, 11, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999');

-- Stored procedures and scalar functions. The stand-in looks a routine up by the name the code calls
-- ('schema.objectName'), replaces each declared parameter of the body (whole word) by the argument of the call,
-- positionally, and runs the body: a procedure as command text (the rows of its last SELECT are the result),
-- a function as a sub-select (one row, one column).
CREATE TABLE storedRoutine (
  name TEXT PRIMARY KEY COLLATE NOCASE,
  parameters TEXT NOT NULL DEFAULT '',
  body TEXT NOT NULL
);

-- AreaRepository.GetAreaTreeView -> AreaTreeView: every area as a tree by parentId (inactive ones too), with its
-- contacts (and their devices) and linked systems as text.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('legacy.prAreaTreeView', '', '
WITH RECURSIVE
base AS (
  SELECT a.*, ROW_NUMBER() OVER (PARTITION BY a.parentId ORDER BY a.name, a.id) AS rn
  FROM area a
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM area p WHERE p.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || b.name AS HierachizedName,
       b.id AS Id,
       b.parentId AS ParentId,
       b.name AS Name,
       t.lvl AS Level,
       ROW_NUMBER() OVER (ORDER BY t.path) AS Thread,
       coalesce((SELECT group_concat(c.name || coalesce('' - '' || c.jobFunction, '''')
                        || coalesce('' ('' || (SELECT group_concat(d.value, '', '') FROM areaContactDevice d
                                             WHERE d.areaContactId = c.id AND d.disabledAt IS NULL) || '')'', ''''), ''; '')
                   FROM areaContact c WHERE c.areaId = b.id AND c.disabledAt IS NULL), '''') AS AreaContact,
       coalesce((SELECT group_concat(s.name, '', '') FROM areaXSystem x JOIN system s ON s.id = x.systemId
                  WHERE x.areaId = b.id), '''') AS AreaSystem,
       b.active AS Active,
       b.createdAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM area c WHERE c.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader
  FROM tree t JOIN base b ON b.id = t.id
 ORDER BY t.path');

-- SystemEntityRepository -> SystemEntityTreeView: every system as a tree by parentId, with contract, type and the
-- contract's supplier.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('legacy.prSystemTreeView', '', '
WITH RECURSIVE
base AS (
  SELECT s.*, ROW_NUMBER() OVER (PARTITION BY s.parentId ORDER BY s.name, s.id) AS rn
  FROM system s
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM system p WHERE p.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT b.id AS Id,
       b.contractId AS ContractId,
       coalesce(c.name, '''') AS ContractName,
       b.systemTypeId AS SystemTypeId,
       coalesce(st.title, '''') AS SystemTypeTitle,
       coalesce(c.supplierTaxId, '''') AS SupplierTaxId,
       coalesce(sp.name, '''') AS SupplierName,
       coalesce(b.externalId, '''') AS ExternalId,
       b.parentId AS ParentId,
       b.name AS Name,
       b.description AS Description,
       b.active AS Active,
       coalesce(b.reasonOfDecom, '''') AS ReasonOfDecom,
       b.createdBy AS CreatedBy,
       b.createdAt AS CreatedAt,
       b.disabledBy AS DisabledBy,
       b.disabledAt AS DisabledAt,
       replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || b.name AS HierachizedName,
       t.lvl AS Level,
       ROW_NUMBER() OVER (ORDER BY t.path) AS Thread,
       CASE WHEN EXISTS (SELECT 1 FROM system x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN contract c ON c.id = b.contractId
  LEFT JOIN systemType st ON st.id = b.systemTypeId
  LEFT JOIN supplier sp ON sp.taxId = c.supplierTaxId
 ORDER BY t.path');

-- SystemGroupRepository -> SystemGroupTreeView: core.systemGroup as a tree, with area, system and instance names
-- and the titles of the features granted through active permissions (GroupFeature).
INSERT INTO storedRoutine (name, parameters, body) VALUES ('legacy.prSystemGroupTreeView', '', '
WITH RECURSIVE
base AS (
  SELECT g.*, ROW_NUMBER() OVER (PARTITION BY g.parentId ORDER BY g.name, g.id) AS rn
  FROM systemGroup g
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM systemGroup p WHERE p.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || b.name AS HierachizedName,
       b.id AS Id,
       b.areaId AS AreaId,
       b.jalnetraSystemId AS JalnetraSystemId,
       b.instanceId AS InstanceId,
       b.parentId AS ParentId,
       b.name AS Name,
       t.lvl AS Level,
       coalesce((SELECT group_concat(coalesce(f.title, pm.featureId), '', '') FROM permission pm
                   LEFT JOIN feature f ON f.id = pm.featureId
                  WHERE pm.systemGroupId = b.id AND pm.active = ''Y'' AND pm.disabledAt IS NULL), '''') AS GroupFeature,
       b.active AS Active,
       b.createdAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM systemGroup x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       coalesce(a.name, '''') AS AreaName,
       coalesce(js.name, '''') AS JalnetraSystemName,
       coalesce(i.name, '''') AS InstanceName,
       coalesce(b.purpose, '''') AS Purpose
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN area a ON a.id = b.areaId
  LEFT JOIN jalnetraSystem js ON js.id = b.jalnetraSystemId
  LEFT JOIN instance i ON i.id = b.instanceId
 ORDER BY t.path');

-- InstanceRepository -> InstanceTreeView: every instance as a tree by parentId.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('core.prInstanceTreeView', '', '
WITH RECURSIVE
base AS (
  SELECT i.*, ROW_NUMBER() OVER (PARTITION BY i.parentId ORDER BY i.name, i.id) AS rn
  FROM instance i
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM instance p WHERE p.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || b.name AS HierachizedName,
       b.id AS Id,
       b.parentId AS ParentId,
       b.name AS Name,
       t.lvl AS Level,
       ROW_NUMBER() OVER (ORDER BY t.path) AS Thread,
       coalesce(b.purpose, '''') AS Purpose,
       b.active AS Active,
       b.createdAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM instance x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       coalesce(b.ownerId, '''') AS OwnerId
  FROM tree t JOIN base b ON b.id = t.id
 ORDER BY t.path');

-- ContractEventStepRepository -> ContractEventStepTreeView: the steps (not deleted) of one contract event as a tree
-- ordered by stepOrder, with status and the resources' names.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('conman.prEventStepTreeView', '@EventId', '
WITH RECURSIVE
base AS (
  SELECT s.*, ROW_NUMBER() OVER (PARTITION BY s.parentId ORDER BY s.stepOrder, s.id) AS rn
  FROM contractEventStep s WHERE s.contractEventId = @EventId AND s.disabledAt IS NULL
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base p WHERE p.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || b.name AS HierachizedName,
       b.id AS Id,
       b.parentId AS ParentId,
       b.name AS Name,
       t.lvl AS Level,
       b.stepType AS StepType,
       b.createdAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM base x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       b.contractEventId AS ContractEventId,
       b.eventStepStatusId AS EventStepStatusId,
       b.target AS Target,
       coalesce(b.note, '''') AS Note,
       b.stepOrder AS StepOrder,
       coalesce(ss.title, '''') AS EventStepStatusTitle,
       coalesce(ss.bgColor, '''') AS EventStepStatusBgColor,
       coalesce((SELECT group_concat(coalesce(u.name || '' '' || u.lastName, r.resourceId), '', '')
                   FROM eventStepResource r LEFT JOIN systemUser u ON u.id = r.resourceId
                  WHERE r.eventStepId = b.id), '''') AS Resource
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN contractEventStepStatus ss ON ss.id = b.eventStepStatusId
 ORDER BY t.path');

-- EventStepTemplateRepository -> EventStepTemplateTreeView: the steps (not deleted) of one event template as a
-- tree, with resources' names and predecessor template ids ("2,5").
INSERT INTO storedRoutine (name, parameters, body) VALUES ('conman.prEventStepTemplateTreeView', '@EventTemplateId', '
WITH RECURSIVE
base AS (
  SELECT s.*, ROW_NUMBER() OVER (PARTITION BY s.parentId ORDER BY s.stepOrder, s.id) AS rn
  FROM eventStepTemplate s WHERE s.eventTemplateId = @EventTemplateId AND s.disabledAt IS NULL
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base p WHERE p.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || b.name AS HierachizedName,
       b.id AS Id,
       b.parentId AS ParentId,
       b.name AS Name,
       t.lvl AS Level,
       b.daysToFinish AS DaysToFinish,
       b.stepType AS StepType,
       b.createdAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM base x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       b.eventTemplateId AS EventTemplateId,
       b.eventStepStatusId AS EventStepStatusId,
       b.target AS Target,
       coalesce(b.note, '''') AS Note,
       b.stepOrder AS StepOrder,
       coalesce(ss.title, '''') AS EventStepStatusTitle,
       coalesce(ss.bgColor, '''') AS EventStepStatusBgColor,
       coalesce((SELECT group_concat(coalesce(u.name || '' '' || u.lastName, r.resourceId), '', '')
                   FROM eventStepTemplateResource r LEFT JOIN systemUser u ON u.id = r.resourceId
                  WHERE r.eventStepTemplateId = b.id), '''') AS Resource,
       coalesce((SELECT group_concat(p.eventStepTemplatePredecessorId, '','')
                   FROM eventStepTemplatePredecessor p
                  WHERE p.eventStepTemplateId = b.id), '''') AS PredecessorStepId
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN contractEventStepStatus ss ON ss.id = b.eventStepStatusId
 ORDER BY t.path');

-- ProjectRepository.GetProjectTreeView -> ProjectTreeView: the projects of an instance (all when 0 or NULL) as a tree,
-- with lookups, user names, demand items (DemandItemIdByProject is JSON, "[]" when none) and the instances that see it.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prProjectTreeView', '@instanceId', '
WITH RECURSIVE
p0 AS (
  SELECT p.* FROM project p LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
   WHERE (@instanceId IS NULL OR @instanceId = 0 OR p.instanceId = @instanceId)
),
base AS (
  SELECT p0.*, ROW_NUMBER() OVER (PARTITION BY p0.parentId ORDER BY p0.orderBy, p0.thenBy, p0.id) AS rn FROM p0
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base x WHERE x.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || coalesce(b.title, '''') AS HierachizedName,
       b.id AS Id,
       b.parentId AS ParentId,
       coalesce(b.title, '''') AS Title,
       t.lvl AS Level,
       ROW_NUMBER() OVER (ORDER BY t.path) AS Thread,
       b.description AS Description,
       CASE WHEN b.disabledAt IS NULL THEN ''Y'' ELSE ''N'' END AS Active,
       b.createdAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM base x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       b.projectManagerId AS ProjectManagerId,
       coalesce(b.outstanding, '''') AS OutStanding,
       b.areaId AS AreaId,
       coalesce(a.name, '''') AS AreaName,
       coalesce(i.name, '''') AS InstanceName,
       b.systemId AS SystemId,
       coalesce(sy.name, '''') AS SystemName,
       b.projectCriticityId AS ProjectCriticityId,
       coalesce(pc.title, '''') AS ProjectCriticityTitle,
       b.projectDifficultyId AS ProjectDifficultyId,
       coalesce(pd.title, '''') AS ProjectDifficultyTitle,
       b.projectStatusId AS ProjectStatusId,
       coalesce(ps.title, '''') AS ProjectStatusTitle,
       b.projectTypeId AS ProjectTypeId,
       coalesce(pt.title, '''') AS ProjectTypeTitle,
       coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.createdBy), b.createdBy) AS CreatedByName,
       coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.projectManagerId), b.projectManagerId) AS ProjectManagerName,
       b.instanceId AS InstanceId,
       coalesce(pc.bgColor, '''') AS ProjectCriticityBgcolor,
       coalesce(ps.bgColor, '''') AS ProjectStatusBgcolor,
       b.costCenterId AS CostCenterId,
       b.target AS Target,
       b.estimatedDevStart AS EstimatedDevStart,
       b.realizedDevStart AS RealizedDevStart,
       b.estimatedUatStart AS EstimatedUatStart,
       b.realizedUatStart AS RealizedUatStart,
       b.estimatedPrdStart AS EstimatedPrdStart,
       b.realizedPrdStart AS RealizedPrdStart,
       coalesce(cc.name, '''') AS CostCenterName,
       coalesce(pc.acronym, '''') AS ProjectCriticityAcronym,
       coalesce(pd.acronym, '''') AS ProjectDifficultyAcronym,
       coalesce(i.name, '''') || coalesce((SELECT '', '' || group_concat(DISTINCT ci.name)
                   FROM prioritizationItemProject x
                   JOIN prioritizationItemCrossInstance pci ON pci.prioritizationItemId = x.prioritizationItemId
                   JOIN instance ci ON ci.id = pci.instanceId
                  WHERE x.projectId = b.id AND pci.instanceId <> b.instanceId), '''') AS VisibleToInstance,
       b.closedBy AS ClosedBy,
       b.closedDate AS ClosedDate,
       (SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.closedBy) AS ClosedByName,
       coalesce((SELECT group_concat(''#'' || pi.id || coalesce('' '' || pi.title, ''''), ''; '')
                   FROM prioritizationItemProject x JOIN prioritizationItem pi ON pi.id = x.prioritizationItemId
                  WHERE x.projectId = b.id), '''') AS DemandItemByProject,
       ''['' || coalesce((SELECT group_concat(''{"PrioritizationId":'' || pi.prioritizationId || '',"PrioritizationItemId":'' || pi.id || ''}'', '','')
                          FROM prioritizationItemProject x JOIN prioritizationItem pi ON pi.id = x.prioritizationItemId
                         WHERE x.projectId = b.id), '''') || '']'' AS DemandItemIdByProject,
       coalesce(b.pctCompleted, 0) AS CalculatedPctCompleted
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN area a ON a.id = b.areaId
  LEFT JOIN instance i ON i.id = b.instanceId
  LEFT JOIN system sy ON sy.id = b.systemId
  LEFT JOIN projectCriticity pc ON pc.id = b.projectCriticityId
  LEFT JOIN projectDifficulty pd ON pd.id = b.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = b.projectStatusId
  LEFT JOIN projectType pt ON pt.id = b.projectTypeId
  LEFT JOIN costCenter cc ON cc.id = b.costCenterId
 ORDER BY t.path');

-- ProjectRepository -> ProjectTreeView: closed projects of an instance whose closing date (closedDate, else
-- disabledAt, else createdAt) lies in [@fromDate, @untilDate] (yyyyMMdd text). Closed as in
-- ProjectService.CheckClosedStatusForProject: status Stopped, Moved or Deleted, or Completed with closedDate.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prProjectClosedTreeView', '@instanceId,@fromDate,@untilDate', '
WITH RECURSIVE
p0 AS (
  SELECT p.* FROM project p LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
   WHERE (@instanceId IS NULL OR @instanceId = 0 OR p.instanceId = @instanceId)
     AND (ps.title LIKE ''%Stopped%'' OR ps.title LIKE ''%Moved%'' OR ps.title LIKE ''%Deleted%''
          OR (ps.title LIKE ''%Completed%'' AND p.closedDate IS NOT NULL))
     AND date(coalesce(p.closedDate, p.disabledAt, p.createdAt))
         BETWEEN (CASE WHEN length(@fromDate) = 8 THEN substr(@fromDate, 1, 4) || ''-'' || substr(@fromDate, 5, 2) || ''-'' || substr(@fromDate, 7, 2) ELSE date(@fromDate) END)
             AND (CASE WHEN length(@untilDate) = 8 THEN substr(@untilDate, 1, 4) || ''-'' || substr(@untilDate, 5, 2) || ''-'' || substr(@untilDate, 7, 2) ELSE date(@untilDate) END)
),
base AS (
  SELECT p0.*, ROW_NUMBER() OVER (PARTITION BY p0.parentId ORDER BY p0.orderBy, p0.thenBy, p0.id) AS rn FROM p0
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base x WHERE x.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || coalesce(b.title, '''') AS HierachizedName,
       b.id AS Id,
       b.parentId AS ParentId,
       coalesce(b.title, '''') AS Title,
       t.lvl AS Level,
       ROW_NUMBER() OVER (ORDER BY t.path) AS Thread,
       b.description AS Description,
       CASE WHEN b.disabledAt IS NULL THEN ''Y'' ELSE ''N'' END AS Active,
       b.createdAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM base x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       b.projectManagerId AS ProjectManagerId,
       coalesce(b.outstanding, '''') AS OutStanding,
       b.areaId AS AreaId,
       coalesce(a.name, '''') AS AreaName,
       coalesce(i.name, '''') AS InstanceName,
       b.systemId AS SystemId,
       coalesce(sy.name, '''') AS SystemName,
       b.projectCriticityId AS ProjectCriticityId,
       coalesce(pc.title, '''') AS ProjectCriticityTitle,
       b.projectDifficultyId AS ProjectDifficultyId,
       coalesce(pd.title, '''') AS ProjectDifficultyTitle,
       b.projectStatusId AS ProjectStatusId,
       coalesce(ps.title, '''') AS ProjectStatusTitle,
       b.projectTypeId AS ProjectTypeId,
       coalesce(pt.title, '''') AS ProjectTypeTitle,
       coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.createdBy), b.createdBy) AS CreatedByName,
       coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.projectManagerId), b.projectManagerId) AS ProjectManagerName,
       b.instanceId AS InstanceId,
       coalesce(pc.bgColor, '''') AS ProjectCriticityBgcolor,
       coalesce(ps.bgColor, '''') AS ProjectStatusBgcolor,
       b.costCenterId AS CostCenterId,
       b.target AS Target,
       b.estimatedDevStart AS EstimatedDevStart,
       b.realizedDevStart AS RealizedDevStart,
       b.estimatedUatStart AS EstimatedUatStart,
       b.realizedUatStart AS RealizedUatStart,
       b.estimatedPrdStart AS EstimatedPrdStart,
       b.realizedPrdStart AS RealizedPrdStart,
       coalesce(cc.name, '''') AS CostCenterName,
       coalesce(pc.acronym, '''') AS ProjectCriticityAcronym,
       coalesce(pd.acronym, '''') AS ProjectDifficultyAcronym,
       coalesce(i.name, '''') || coalesce((SELECT '', '' || group_concat(DISTINCT ci.name)
                   FROM prioritizationItemProject x
                   JOIN prioritizationItemCrossInstance pci ON pci.prioritizationItemId = x.prioritizationItemId
                   JOIN instance ci ON ci.id = pci.instanceId
                  WHERE x.projectId = b.id AND pci.instanceId <> b.instanceId), '''') AS VisibleToInstance,
       b.closedBy AS ClosedBy,
       b.closedDate AS ClosedDate,
       (SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.closedBy) AS ClosedByName,
       coalesce((SELECT group_concat(''#'' || pi.id || coalesce('' '' || pi.title, ''''), ''; '')
                   FROM prioritizationItemProject x JOIN prioritizationItem pi ON pi.id = x.prioritizationItemId
                  WHERE x.projectId = b.id), '''') AS DemandItemByProject,
       ''['' || coalesce((SELECT group_concat(''{"PrioritizationId":'' || pi.prioritizationId || '',"PrioritizationItemId":'' || pi.id || ''}'', '','')
                          FROM prioritizationItemProject x JOIN prioritizationItem pi ON pi.id = x.prioritizationItemId
                         WHERE x.projectId = b.id), '''') || '']'' AS DemandItemIdByProject,
       coalesce(b.pctCompleted, 0) AS CalculatedPctCompleted
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN area a ON a.id = b.areaId
  LEFT JOIN instance i ON i.id = b.instanceId
  LEFT JOIN system sy ON sy.id = b.systemId
  LEFT JOIN projectCriticity pc ON pc.id = b.projectCriticityId
  LEFT JOIN projectDifficulty pd ON pd.id = b.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = b.projectStatusId
  LEFT JOIN projectType pt ON pt.id = b.projectTypeId
  LEFT JOIN costCenter cc ON cc.id = b.costCenterId
 ORDER BY t.path');

-- ProjectRepository -> ProjectClosedSupportView: as prProjectClosedTreeView for support projects (type title
-- contains "Support"), with phase durations, approvers' names and the scores of the latest linked demand item
-- (FinalScore = sum of score weight x criticity weight, FinalPriority = average new priority).
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prProjectClosedSupportView', '@instanceId,@fromDate,@untilDate', '
WITH RECURSIVE
p0 AS (
  SELECT p.* FROM project p LEFT JOIN projectStatus ps ON ps.id = p.projectStatusId
   WHERE (@instanceId IS NULL OR @instanceId = 0 OR p.instanceId = @instanceId)
     AND (ps.title LIKE ''%Stopped%'' OR ps.title LIKE ''%Moved%'' OR ps.title LIKE ''%Deleted%''
          OR (ps.title LIKE ''%Completed%'' AND p.closedDate IS NOT NULL))
     AND date(coalesce(p.closedDate, p.disabledAt, p.createdAt))
         BETWEEN (CASE WHEN length(@fromDate) = 8 THEN substr(@fromDate, 1, 4) || ''-'' || substr(@fromDate, 5, 2) || ''-'' || substr(@fromDate, 7, 2) ELSE date(@fromDate) END)
             AND (CASE WHEN length(@untilDate) = 8 THEN substr(@untilDate, 1, 4) || ''-'' || substr(@untilDate, 5, 2) || ''-'' || substr(@untilDate, 7, 2) ELSE date(@untilDate) END)
     AND EXISTS (SELECT 1 FROM projectType pt WHERE pt.id = p.projectTypeId AND pt.title LIKE ''%Support%'')
),
base AS (
  SELECT p0.*, ROW_NUMBER() OVER (PARTITION BY p0.parentId ORDER BY p0.orderBy, p0.thenBy, p0.id) AS rn FROM p0
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base x WHERE x.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || coalesce(b.title, '''') AS HierachizedName,
       ROW_NUMBER() OVER (ORDER BY t.path) AS NrLine,
       t.lvl AS Level,
       CASE WHEN EXISTS (SELECT 1 FROM base x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       b.id AS Id,
       b.parentId AS ParentId,
       (SELECT pp.title FROM project pp WHERE pp.id = b.parentId) AS ParentTitle,
       b.instanceId AS InstanceId,
       coalesce(i.name, '''') AS InstanceName,
       coalesce(i.name, '''') || coalesce((SELECT '', '' || group_concat(DISTINCT ci.name)
                   FROM prioritizationItemProject x
                   JOIN prioritizationItemCrossInstance pci ON pci.prioritizationItemId = x.prioritizationItemId
                   JOIN instance ci ON ci.id = pci.instanceId
                  WHERE x.projectId = b.id AND pci.instanceId <> b.instanceId), '''') AS VisibleToInstance,
       coalesce((SELECT group_concat(''#'' || pi.id || coalesce('' '' || pi.title, ''''), ''; '')
                   FROM prioritizationItemProject x JOIN prioritizationItem pi ON pi.id = x.prioritizationItemId
                  WHERE x.projectId = b.id), '''') AS DemandItemByProject,
       ''['' || coalesce((SELECT group_concat(''{"PrioritizationId":'' || pi.prioritizationId || '',"PrioritizationItemId":'' || pi.id || ''}'', '','')
                          FROM prioritizationItemProject x JOIN prioritizationItem pi ON pi.id = x.prioritizationItemId
                         WHERE x.projectId = b.id), '''') || '']'' AS DemandItemIdByProject,
       b.areaId AS AreaId,
       coalesce(a.name, '''') AS AreaName,
       b.systemId AS SystemId,
       coalesce(sy.name, '''') AS SystemName,
       b.costCenterId AS CostCenterId,
       coalesce(cc.name, '''') AS CostCenterName,
       b.projectCriticityId AS ProjectCriticityId,
       coalesce(pc.title, '''') AS ProjectCriticityTitle,
       coalesce(pc.acronym, '''') AS ProjectCriticityAcronym,
       coalesce(pc.bgColor, '''') AS ProjectCriticityBgColor,
       b.projectDifficultyId AS ProjectDifficultyId,
       coalesce(pd.acronym, '''') AS ProjectDifficultyAcronym,
       coalesce(pd.title, '''') AS ProjectDifficultyTitle,
       b.projectStatusId AS ProjectStatusId,
       coalesce(ps.title, '''') AS ProjectStatusTitle,
       coalesce(ps.bgColor, '''') AS ProjectStatusBgColor,
       b.projectTypeId AS ProjectTypeId,
       coalesce(pt.title, '''') AS ProjectTypeTitle,
       coalesce(b.title, '''') AS Title,
       b.description AS Description,
       b.benefitSaving AS BenefitSaving,
       coalesce(b.outstanding, '''') AS Outstanding,
       b.target AS Target,
       b.estimatedEffortInHour AS EstimatedEffortInHour,
       b.realizedEffortInHour AS RealizedEffortInHour,
       b.pctCompleted AS CalculatedPctCompleted,
       b.estimatedDevStart AS EstimatedDevStart,
       b.realizedDevStart AS RealizedDevStart,
       b.realizedDevEnd AS RealizedDevEnd,
       CAST(julianday(date(b.realizedDevEnd)) - julianday(date(b.realizedDevStart)) AS INTEGER) AS DaysUnderDevelopment,
       b.estimatedUatStart AS EstimatedUatStart,
       b.realizedUatStart AS RealizedUatStart,
       b.realizedUatEnd AS RealizedUatEnd,
       CAST(julianday(date(b.realizedUatEnd)) - julianday(date(b.realizedUatStart)) AS INTEGER) AS DaysUnderUat,
       b.estimatedPrdStart AS EstimatedPrdStart,
       b.realizedPrdStart AS RealizedPrdStart,
       b.realizedPrdEnd AS RealizedPrdEnd,
       CAST(julianday(date(b.realizedPrdEnd)) - julianday(date(b.realizedPrdStart)) AS INTEGER) AS DaysUnderDeploy,
       CAST(julianday(date(''now'', ''localtime'')) - julianday(date(b.createdAt)) AS INTEGER) AS DaysSinceProjectCreation,
       CAST(julianday(date(coalesce(b.closedDate, b.disabledAt, date(''now'', ''localtime'')))) - julianday(date(b.createdAt)) AS INTEGER) AS DaysAlive,
       b.hoursByDay AS HoursByDay,
       b.orderBy AS OrderBy,
       b.thenBy AS ThenBy,
       b.derivationReason AS DerivationReason,
       b.derivationApprovalBy AS DerivationApprovalBy,
       b.derivationApprovalAt AS DerivationApprovalAt,
       (SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.derivationApprovalBy) AS DerivationApprovalByName,
       b.projectManagerId AS ProjectManagerId,
       coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.projectManagerId), b.projectManagerId) AS ProjectManagerName,
       b.uatApprovalBy AS UatApprovalBy,
       b.uatApprovalAt AS UatApprovalAt,
       (SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.uatApprovalBy) AS UatApprovalByName,
       b.prdApprovalBy AS PrdApprovalBy,
       b.prdApprovalAt AS PrdApprovalAt,
       (SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.prdApprovalBy) AS PrdApprovalByName,
       b.crQaApprovalBy AS CrQaApprovalBy,
       b.crQaApprovalAt AS CrQaApprovalAt,
       (SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.crQaApprovalBy) AS CrQaApprovalByName,
       b.createdBy AS CreatedBy,
       b.createdAt AS CreatedAt,
       coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.createdBy), b.createdBy) AS CreatedByName,
       b.disabledBy AS DisabledBy,
       b.disabledAt AS DisabledAt,
       (SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.disabledBy) AS DisabledByName,
       b.closedBy AS ClosedBy,
       b.closedDate AS ClosedDate,
       (SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = b.closedBy) AS ClosedByName,
       (SELECT min(npc.displayOrder) FROM prioritizationItemScore sc
            JOIN prioritizationScore psc ON psc.id = sc.prioritizationScoreId
            JOIN projectCriticity npc ON npc.id = sc.newProjectCriticityId
           WHERE sc.disabledAt IS NULL
             AND sc.prioritizationItemId = (SELECT max(x.prioritizationItemId) FROM prioritizationItemProject x WHERE x.projectId = b.id)) AS FinalCriticityDisplayOrder,
       (SELECT round(sum(psc.weight * npc.weight), 2) FROM prioritizationItemScore sc
            JOIN prioritizationScore psc ON psc.id = sc.prioritizationScoreId
            JOIN projectCriticity npc ON npc.id = sc.newProjectCriticityId
           WHERE sc.disabledAt IS NULL
             AND sc.prioritizationItemId = (SELECT max(x.prioritizationItemId) FROM prioritizationItemProject x WHERE x.projectId = b.id)) AS FinalScore,
       (SELECT round(avg(sc.newPriority), 2) FROM prioritizationItemScore sc
            JOIN prioritizationScore psc ON psc.id = sc.prioritizationScoreId
            JOIN projectCriticity npc ON npc.id = sc.newProjectCriticityId
           WHERE sc.disabledAt IS NULL
             AND sc.prioritizationItemId = (SELECT max(x.prioritizationItemId) FROM prioritizationItemProject x WHERE x.projectId = b.id)) AS FinalPriority
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN area a ON a.id = b.areaId
  LEFT JOIN instance i ON i.id = b.instanceId
  LEFT JOIN system sy ON sy.id = b.systemId
  LEFT JOIN projectCriticity pc ON pc.id = b.projectCriticityId
  LEFT JOIN projectDifficulty pd ON pd.id = b.projectDifficultyId
  LEFT JOIN projectStatus ps ON ps.id = b.projectStatusId
  LEFT JOIN projectType pt ON pt.id = b.projectTypeId
  LEFT JOIN costCenter cc ON cc.id = b.costCenterId
 ORDER BY t.path');

-- ProjectStepRepository -> ProjectStepTreeView: the steps (not deleted) of a project as a tree ordered by orderBy,
-- thenBy. NrLine = line number; PredecessorStepId = the predecessors' line numbers ("2,5"); Diff* = realized - estimate
-- (Pct as percent of the estimate); ResourceConstraint* = absences of the step's resources within its dates;
-- RealizedWorkInHour/RealizedCost NULL when no work was logged.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prProjectStepTreeView', '@projectId', '
WITH RECURSIVE
base AS (
  SELECT s.*, ROW_NUMBER() OVER (PARTITION BY s.parentId ORDER BY s.orderBy, s.thenBy, s.id) AS rn
    FROM projectStep s WHERE s.projectId = @projectId AND s.disabledAt IS NULL
),
tree(id, lvl, path, nodeName) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn), coalesce(b.name, '''') FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base x WHERE x.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn), t.nodeName || '' / '' || coalesce(b.name, '''')
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
),
ord AS (SELECT t.*, ROW_NUMBER() OVER (ORDER BY t.path) AS nr FROM tree t)
SELECT o.nr AS NrLine,
       replace(hex(zeroblob(o.lvl - 1)), ''00'', ''    '') || coalesce(b.name, '''') AS HierachizedName,
       b.id AS Id,
       b.parentId AS ParentId,
       coalesce(b.name, '''') AS Name,
       o.lvl AS Level,
       o.nr AS Thread,
       b.note AS Description,
       CASE WHEN b.disabledAt IS NULL THEN ''Y'' ELSE ''N'' END AS Active,
       b.creationAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM base x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       b.projectId AS ProjectId,
       b.projectStepStatusId AS ProjectStepStatusId,
       b.startDate AS StartDate,
       b.endDate AS EndDate,
       b.note AS Note,
       b.outstanding AS Outstanding,
       b.unitTestScript AS UnitTestScript,
       b.publish AS Publish,
       b.testeable AS Testeable,
       coalesce(b.calculatedPctCompleted, 0) AS CalculatedPctCompleted,
       coalesce(b.resourcePctCompleted, 0) AS ResourcePctCompleted,
       coalesce(b.estimatedWork, 0) AS EstimatedWork,
       b.timeUnitId AS TimeUnitId,
       coalesce(b.estimatedWorkInHour, 0) AS EstimatedWorkInHour,
       coalesce(b.estimatedCost, 0) AS EstimatedCost,
       b.currencyId AS CurrencyId,
       b.estimatedCostDate AS EstimatedCostDate,
       b.estimatedCostRationale AS EstimatedCostRationale,
       b.orderBy AS OrderBy,
       b.thenBy AS ThenBy,
       coalesce(st.title, '''') AS ProjectStepStatusTitle,
       coalesce(st.bgColor, '''') AS ProjectStepStatusBgColor,
       coalesce(tu.acronym, '''') AS TimeUnitAcronym,
       coalesce((SELECT group_concat(coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = r.resourceId), (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId), '', '') FROM projectStepResource r WHERE r.projectStepId = b.id), '''') AS Resource,
       coalesce((SELECT group_concat(coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = r.resourceId), (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId), '', '') FROM projectStepResource r WHERE r.projectStepId = b.id AND r.isInChargeOfProject = ''Y''), '''') AS ResourceInCharge,
       CASE WHEN coalesce(b.realizedWorkInHour, 0) = 0 AND NOT EXISTS (SELECT 1 FROM projectStepWork w WHERE w.projectStepId = b.id)
            THEN NULL ELSE b.realizedWorkInHour END AS RealizedWorkInHour,
       CASE WHEN coalesce(b.realizedCost, 0) = 0 AND NOT EXISTS (SELECT 1 FROM projectStepWork w WHERE w.projectStepId = b.id)
            THEN NULL ELSE b.realizedCost END AS RealizedCost,
       o.nodeName AS NodeName,
       b.isManualSchedule AS IsManualSchedule,
       coalesce(b.realizedWorkInHour, 0) - coalesce(b.estimatedWorkInHour, 0) AS DiffEstimatedWork,
       CASE WHEN coalesce(b.estimatedWorkInHour, 0) <> 0
            THEN round((coalesce(b.realizedWorkInHour, 0) - b.estimatedWorkInHour) * 100.0 / b.estimatedWorkInHour, 2) ELSE 0 END AS DiffEstimatedWorkPct,
       coalesce(b.realizedCost, 0) - coalesce(b.estimatedCost, 0) AS DiffCost,
       CASE WHEN coalesce(b.estimatedCost, 0) <> 0
            THEN round((coalesce(b.realizedCost, 0) - b.estimatedCost) * 100.0 / b.estimatedCost, 2) ELSE 0 END AS DiffCostPct,
       (SELECT count(*) FROM projectStepResource r
          JOIN resourceAbsence ra ON ra.resourceId = r.resourceId AND ra.disabledAt IS NULL
                                 AND date(ra.startDate) <= date(b.endDate) AND date(ra.endDate) >= date(b.startDate)
         WHERE r.projectStepId = b.id) AS ResourceConstraintCount,
       coalesce((SELECT group_concat(coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = r.resourceId), (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId) || '' absent '' || date(ra.startDate) || '' - '' || date(ra.endDate) || coalesce('' ('' || ra.note || '')'', ''''), ''; '')
                   FROM projectStepResource r
                   JOIN resourceAbsence ra ON ra.resourceId = r.resourceId AND ra.disabledAt IS NULL
                                          AND date(ra.startDate) <= date(b.endDate) AND date(ra.endDate) >= date(b.startDate)
                  WHERE r.projectStepId = b.id), '''') AS ResourceConstraint,
       coalesce((SELECT group_concat(po.nr, '','') FROM projectStepPredecessor pr JOIN ord po ON po.id = pr.projectStepPredecessorId
                  WHERE pr.projectStepId = b.id AND pr.disabledAt IS NULL), '''') AS PredecessorStepId,
       coalesce(CAST(julianday(date(b.endDate)) - julianday(date(''now'', ''localtime'')) AS INTEGER), 0) AS DaysUntilEnd
  FROM ord o JOIN base b ON b.id = o.id
  LEFT JOIN projectStatus st ON st.id = b.projectStepStatusId
  LEFT JOIN timeUnit tu ON tu.id = b.timeUnitId
 ORDER BY o.path');

-- ProjectStepTemplateRepository -> ProjectStepTemplateTreeView: the step templates (not deleted) of a project
-- template as a tree; ProjectId carries the template id; dates and percents are NULL or 0.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prProjectStepTemplateTreeView', '@projectTemplateId', '
WITH RECURSIVE
base AS (
  SELECT s.*, ROW_NUMBER() OVER (PARTITION BY s.parentId ORDER BY s.orderBy, s.thenBy, s.id) AS rn
    FROM projectStepTemplate s WHERE s.projectTemplateId = @projectTemplateId AND s.disabledAt IS NULL
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base x WHERE x.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || coalesce(b.name, '''') AS HierachizedName,
       b.id AS Id,
       b.parentId AS ParentId,
       coalesce(b.name, '''') AS Name,
       t.lvl AS Level,
       ROW_NUMBER() OVER (ORDER BY t.path) AS Thread,
       b.note AS Description,
       CASE WHEN b.disabledAt IS NULL THEN ''Y'' ELSE ''N'' END AS Active,
       b.creationAt AS CreatedAt,
       b.createdBy AS CreatedBy,
       b.disabledAt AS DisabledAt,
       b.disabledBy AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM base x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       b.projectTemplateId AS ProjectId,
       b.projectStepStatusId AS ProjectStepStatusId,
       NULL AS StartDate,
       NULL AS EndDate,
       b.note AS Note,
       b.outstanding AS Outstanding,
       b.unitTestScript AS UnitTestScript,
       b.publish AS Publish,
       b.testeable AS Testeable,
       0 AS CalculatedPctCompleted,
       0 AS ResourcePctCompleted,
       coalesce(b.estimatedWork, 0) AS EstimatedWork,
       b.timeUnitId AS TimeUnitId,
       coalesce(b.estimatedWorkInHour, 0) AS EstimatedWorkInHour,
       coalesce(b.estimatedCost, 0) AS EstimatedCost,
       b.currencyId AS CurrencyId,
       NULL AS EstimatedCostDate,
       NULL AS EstimatedCostRationale,
       b.orderBy AS OrderBy,
       b.thenBy AS ThenBy,
       coalesce(st.title, '''') AS ProjectStepStatusTitle,
       coalesce(st.bgColor, '''') AS ProjectStepStatusBgColor,
       coalesce(tu.acronym, '''') AS TimeUnitAcronym,
       '''' AS Resource
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN projectStatus st ON st.id = b.projectStepStatusId
  LEFT JOIN timeUnit tu ON tu.id = b.timeUnitId
 ORDER BY t.path');

-- ProjectStepRepository -> ProjectStepGanttView: jsGantt rows of the steps (not deleted) of a project, in tree order;
-- pDepend = predecessor step ids, pGroup = has children, pParent = parent step id or 0.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prProjectStepGanttView', '@projectId', '
WITH RECURSIVE
base AS (
  SELECT s.*, ROW_NUMBER() OVER (PARTITION BY s.parentId ORDER BY s.orderBy, s.thenBy, s.id) AS rn
    FROM projectStep s WHERE s.projectId = @projectId AND s.disabledAt IS NULL
),
tree(id, lvl, path) AS (
  SELECT b.id, 1, printf(''%06d'', b.rn) FROM base b
   WHERE b.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base x WHERE x.id = b.parentId)
  UNION ALL
  SELECT b.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', b.rn)
    FROM base b JOIN tree t ON b.parentId = t.id
   WHERE t.lvl < 100
)
SELECT b.id AS pID,
       b.parentId AS ParentId,
       b.projectId AS projectId,
       b.projectStepStatusId AS projectStepStatusId,
       coalesce(b.name, '''') AS pName,
       b.startDate AS pStart,
       b.endDate AS pEnd,
       coalesce(st.bgColor, '''') AS pColor,
       '''' AS pLink,
       CASE WHEN b.stepType = ''M'' THEN 1 ELSE 0 END AS pMile,
       coalesce((SELECT group_concat(coalesce((SELECT u.name || '' '' || u.lastName FROM systemUser u WHERE u.id = r.resourceId), (SELECT sp.name FROM supplier sp WHERE sp.taxId = r.supplierTaxId), r.resourceId, r.supplierTaxId), '', '') FROM projectStepResource r WHERE r.projectStepId = b.id), '''') AS pRes,
       coalesce(b.calculatedPctCompleted, 0) AS pComp,
       CASE WHEN EXISTS (SELECT 1 FROM base x WHERE x.parentId = b.id) THEN 1 ELSE 0 END AS pGroup,
       coalesce(b.parentId, 0) AS pParent,
       1 AS pOpen,
       coalesce((SELECT group_concat(pr.projectStepPredecessorId, '','') FROM projectStepPredecessor pr
                  WHERE pr.projectStepId = b.id AND pr.disabledAt IS NULL), '''') AS pDepend,
       coalesce(st.title, '''') AS pCaption
  FROM tree t JOIN base b ON b.id = t.id
  LEFT JOIN projectStatus st ON st.id = b.projectStepStatusId
 ORDER BY t.path');

-- ProjectStepBaselineRepository -> ProjectStepBaselineTreeView: the steps of baselines A (1) and B (2) of a project
-- side by side as a tree of step ids; Diff = 2 - 1; BaselineId1/2 = the baselines' snapshot times; Status Added,
-- Removed, Changed or Unchanged with a colour.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prProjectStepBaselineTreeView', '@projectId,@baselineIdA,@baselineIdB', '
WITH RECURSIVE
ka AS (SELECT * FROM projectStepBaseline WHERE projectId = @projectId AND baselineId = @baselineIdA),
kb AS (SELECT * FROM projectStepBaseline WHERE projectId = @projectId AND baselineId = @baselineIdB),
k AS (SELECT projectStepId FROM ka UNION SELECT projectStepId FROM kb),
j AS (
  SELECT k.projectStepId AS id, coalesce(b.parentId, a.parentId) AS parentId,
         coalesce(b.orderBy, a.orderBy) AS ob, coalesce(b.thenBy, a.thenBy) AS tb
    FROM k LEFT JOIN ka a ON a.projectStepId = k.projectStepId LEFT JOIN kb b ON b.projectStepId = k.projectStepId
),
base AS (SELECT j.*, ROW_NUMBER() OVER (PARTITION BY j.parentId ORDER BY j.ob, j.tb, j.id) AS rn FROM j),
tree(id, lvl, path) AS (
  SELECT x.id, 1, printf(''%06d'', x.rn) FROM base x
   WHERE x.parentId IS NULL OR NOT EXISTS (SELECT 1 FROM base y WHERE y.id = x.parentId)
  UNION ALL
  SELECT x.id, t.lvl + 1, t.path || ''.'' || printf(''%06d'', x.rn)
    FROM base x JOIN tree t ON x.parentId = t.id
   WHERE t.lvl < 100
)
SELECT replace(hex(zeroblob(t.lvl - 1)), ''00'', ''    '') || coalesce(b.name, a.name, '''') AS HierachizedName,
       t.id AS Id,
       x.parentId AS ParentId,
       coalesce(b.name, a.name, '''') AS Name,
       t.lvl AS Level,
       CASE WHEN coalesce(b.disabledAt, a.disabledAt) IS NULL THEN ''Y'' ELSE ''N'' END AS Active,
       coalesce(b.creationAt, a.creationAt) AS CreatedAt,
       coalesce(b.createdBy, a.createdBy) AS CreatedBy,
       coalesce(b.disabledAt, a.disabledAt) AS DisabledAt,
       coalesce(b.disabledBy, a.disabledBy) AS DisabledBy,
       CASE WHEN EXISTS (SELECT 1 FROM base y WHERE y.parentId = t.id) THEN 1 ELSE 0 END AS IsGroupHeader,
       coalesce(b.projectId, a.projectId) AS ProjectId,
       t.id AS ProjectStepId,
       coalesce(a.projectStepStatusId, 0) AS ProjectStepStatusId1,
       coalesce(sa.title, '''') AS ProjectStepStatusATitle,
       coalesce(b.projectStepStatusId, 0) AS ProjectStepStatusId2,
       coalesce(sb.title, '''') AS ProjectStepStatus2Title,
       coalesce(b.stepType, a.stepType) AS StepType,
       (SELECT snapshotTime FROM projectBaseline WHERE id = @baselineIdA) AS BaselineId1,
       (SELECT snapshotTime FROM projectBaseline WHERE id = @baselineIdB) AS BaselineId2,
       coalesce(a.calculatedPctCompleted, 0) AS CalculatedPctCompleted1,
       coalesce(b.calculatedPctCompleted, 0) AS CalculatedPctCompleted2,
       coalesce(b.calculatedPctCompleted, 0) - coalesce(a.calculatedPctCompleted, 0) AS CalculatedPctCompletedDiff,
       coalesce(a.resourcePctCompleted, 0) AS ResourcePctCompleted1,
       coalesce(b.resourcePctCompleted, 0) AS ResourcePctCompleted2,
       coalesce(b.resourcePctCompleted, 0) - coalesce(a.resourcePctCompleted, 0) AS ResourcePctCompletedDiff,
       coalesce(a.estimatedWork, 0) AS EstimatedWork1,
       coalesce(b.estimatedWork, 0) AS EstimatedWork2,
       coalesce(b.estimatedWork, 0) - coalesce(a.estimatedWork, 0) AS EstimatedWorkDiff,
       coalesce(a.estimatedWorkInHour, 0) AS EstimatedWorkInHour1,
       coalesce(b.estimatedWorkInHour, 0) AS EstimatedWorkInHour2,
       coalesce(b.estimatedWorkInHour, 0) - coalesce(a.estimatedWorkInHour, 0) AS EstimatedWorkInHourDiff,
       coalesce(a.realizedWorkInHour, 0) AS RealizedWorkInHour1,
       coalesce(b.realizedWorkInHour, 0) AS RealizedWorkInHour2,
       coalesce(b.realizedWorkInHour, 0) - coalesce(a.realizedWorkInHour, 0) AS RealizedWorkInHourDiff,
       coalesce(a.estimatedCost, 0) AS EstimatedCost1,
       coalesce(b.estimatedCost, 0) AS EstimatedCost2,
       coalesce(b.estimatedCost, 0) - coalesce(a.estimatedCost, 0) AS EstimatedCostDiff,
       coalesce(a.realizedCost, 0) AS RealizedCost1,
       coalesce(b.realizedCost, 0) AS RealizedCost2,
       coalesce(b.realizedCost, 0) - coalesce(a.realizedCost, 0) AS RealizedCostDiff,
       coalesce(b.timeUnitId, a.timeUnitId, 0) AS TimeUnitId,
       coalesce(b.currencyId, a.currencyId, 0) AS CurrencyId,
       coalesce(b.estimatedCostDate, a.estimatedCostDate) AS EstimatedCostDate,
       coalesce(b.estimatedCostRationale, a.estimatedCostRationale) AS EstimatedCostRationale,
       coalesce(x.ob, 0) AS OrderBy,
       coalesce(x.tb, 0) AS ThenBy,
       coalesce(sa.bgColor, '''') AS ProjectStepStatusBgColor1,
       coalesce(sb.bgColor, '''') AS ProjectStepStatusBgColor2,
       CASE WHEN a.id IS NULL THEN ''#dff0d8'' WHEN b.id IS NULL THEN ''#f2dede''
            WHEN coalesce(a.calculatedPctCompleted, 0) <> coalesce(b.calculatedPctCompleted, 0) OR coalesce(a.resourcePctCompleted, 0) <> coalesce(b.resourcePctCompleted, 0) OR coalesce(a.estimatedWork, 0) <> coalesce(b.estimatedWork, 0) OR coalesce(a.estimatedWorkInHour, 0) <> coalesce(b.estimatedWorkInHour, 0) OR coalesce(a.realizedWorkInHour, 0) <> coalesce(b.realizedWorkInHour, 0) OR coalesce(a.estimatedCost, 0) <> coalesce(b.estimatedCost, 0) OR coalesce(a.realizedCost, 0) <> coalesce(b.realizedCost, 0) OR coalesce(a.projectStepStatusId, 0) <> coalesce(b.projectStepStatusId, 0) OR coalesce(a.startDate, '''') <> coalesce(b.startDate, '''') OR coalesce(a.endDate, '''') <> coalesce(b.endDate, '''') THEN ''#fcf8e3'' ELSE ''#ffffff'' END AS StatusBgColor,
       CASE WHEN a.id IS NULL THEN ''Added'' WHEN b.id IS NULL THEN ''Removed''
            WHEN coalesce(a.calculatedPctCompleted, 0) <> coalesce(b.calculatedPctCompleted, 0) OR coalesce(a.resourcePctCompleted, 0) <> coalesce(b.resourcePctCompleted, 0) OR coalesce(a.estimatedWork, 0) <> coalesce(b.estimatedWork, 0) OR coalesce(a.estimatedWorkInHour, 0) <> coalesce(b.estimatedWorkInHour, 0) OR coalesce(a.realizedWorkInHour, 0) <> coalesce(b.realizedWorkInHour, 0) OR coalesce(a.estimatedCost, 0) <> coalesce(b.estimatedCost, 0) OR coalesce(a.realizedCost, 0) <> coalesce(b.realizedCost, 0) OR coalesce(a.projectStepStatusId, 0) <> coalesce(b.projectStepStatusId, 0) OR coalesce(a.startDate, '''') <> coalesce(b.startDate, '''') OR coalesce(a.endDate, '''') <> coalesce(b.endDate, '''') THEN ''Changed'' ELSE ''Unchanged'' END AS Status
  FROM tree t JOIN base x ON x.id = t.id
  LEFT JOIN ka a ON a.projectStepId = t.id
  LEFT JOIN kb b ON b.projectStepId = t.id
  LEFT JOIN projectStatus sa ON sa.id = a.projectStepStatusId
  LEFT JOIN projectStatus sb ON sb.id = b.projectStepStatusId
 ORDER BY t.path');

-- ProjectStepWorkRepository -> VwProjectStepWorkView: for a resource (all when NULL), its open leaf steps and the open
-- test fixes (IsFix = 1) of those steps, each with its work entry of @selectedDate (yyyyMMdd text) when there is one.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prProjectStepWorkView', '@resourceId,@selectedDate', '
WITH RECURSIVE
names(id, nodeName, depth) AS (
  SELECT id, coalesce(name, ''''), 0 FROM projectStep WHERE parentId IS NULL
  UNION ALL
  SELECT s.id, n.nodeName || '' / '' || coalesce(s.name, ''''), n.depth + 1 FROM projectStep s JOIN names n ON s.parentId = n.id
   WHERE n.depth < 100
),
asg AS (
  SELECT DISTINCT r.projectStepId, r.resourceId FROM projectStepResource r
   WHERE r.resourceId IS NOT NULL AND (@resourceId IS NULL OR r.resourceId = @resourceId)
),
x AS (
  SELECT a.projectStepId, a.resourceId AS stepResourceId, NULL AS testId, 0 AS isFix
    FROM asg a JOIN projectStep s ON s.id = a.projectStepId
   WHERE s.disabledAt IS NULL
     AND NOT EXISTS (SELECT 1 FROM projectStep c WHERE c.parentId = s.id AND c.disabledAt IS NULL)
  UNION ALL
  SELECT a.projectStepId, a.resourceId, t.id, 1
    FROM asg a JOIN test t ON t.projectStepId = a.projectStepId
   WHERE t.disabledAt IS NULL AND t.fixedAt IS NULL
)
SELECT w.id AS ProjectStepWorkId,
       w.appointmentDate AS AppointmentDate,
       w.resourceId AS ResourceId,
       w.pctCompleted AS PctCompleted,
       w.usedHours AS UsedHours,
       w.projectStepWorkStatusId AS ProjectStepWorkStatusId,
       s.id AS ProjectStepId,
       s.parentId AS ParentId,
       s.projectId AS ProjectId,
       x.testId AS TestId,
       p.title AS ProjectTitle,
       p.target AS ProjectTarget,
       p.estimatedDevStart AS ProjectEstimatedDevStart,
       p.estimatedUatStart AS ProjectEstimatedUatStart,
       p.estimatedPrdStart AS ProjectEstimatedPrdStart,
       p.pctCompleted AS ProjectPctCompleted,
       coalesce(p.instanceId, 0) AS InstanceId,
       coalesce(i.name, '''') AS InstanceName,
       coalesce(n.nodeName, s.name, '''') AS ProjectStepNodeName,
       coalesce(s.orderBy, 0) + coalesce(s.thenBy, 0) / 10000.0 AS ProjectStepOrder,
       coalesce(s.name, '''') AS Name,
       CASE WHEN x.isFix = 1 THEN t.error ELSE s.note END AS Note,
       s.startDate AS StartDate,
       s.endDate AS EndDate,
       coalesce(CASE WHEN x.isFix = 1 THEN t.estimatedWorkInHour ELSE s.estimatedWorkInHour END, 0) AS EstimatedWorkInHour,
       s.realizedWorkInHour AS RealizedWorkInHour,
       s.realizedCost AS RealizedCost,
       x.stepResourceId AS StepResourceId,
       coalesce(CASE WHEN x.isFix = 1 THEN t.issueStatusId ELSE s.projectStepStatusId END, 0) AS ProjectStepStatusId,
       coalesce(st.title, '''') AS ProjectStepStatusName,
       coalesce(st.bgColor, '''') AS ProjectStepStatusBgColor,
       coalesce(pst.bgColor, '''') AS ProjectStatusBgColor,
       ic.title AS IssueCriticityName,
       ic.bgColor AS IssueCriticityBgColor,
       x.isFix AS IsFix,
       coalesce(t.fixingOrder, 0) AS FixingOrder,
       (SELECT round(sum(psc.weight * npc.weight), 2) FROM prioritizationItemScore sc
            JOIN prioritizationScore psc ON psc.id = sc.prioritizationScoreId
            JOIN projectCriticity npc ON npc.id = sc.newProjectCriticityId
           WHERE sc.disabledAt IS NULL
             AND sc.prioritizationItemId = (SELECT max(pip.prioritizationItemId) FROM prioritizationItemProject pip WHERE pip.projectId = s.projectId)) AS FinalScore,
       (CASE WHEN length(@selectedDate) = 8 THEN substr(@selectedDate, 1, 4) || ''-'' || substr(@selectedDate, 5, 2) || ''-'' || substr(@selectedDate, 7, 2) ELSE date(@selectedDate) END) || '' 00:00:00'' AS SelectedDate,
       coalesce(ar.name, '''') AS AreaName
  FROM x
  JOIN projectStep s ON s.id = x.projectStepId
  LEFT JOIN names n ON n.id = s.id
  LEFT JOIN project p ON p.id = s.projectId
  LEFT JOIN instance i ON i.id = p.instanceId
  LEFT JOIN area ar ON ar.id = p.areaId
  LEFT JOIN projectStatus pst ON pst.id = p.projectStatusId
  LEFT JOIN test t ON t.id = x.testId
  LEFT JOIN issueCriticity ic ON ic.id = t.issueCriticityId
  LEFT JOIN projectStatus st ON st.id = CASE WHEN x.isFix = 1 THEN t.issueStatusId ELSE s.projectStepStatusId END
  LEFT JOIN projectStepWork w ON w.id = (SELECT max(w2.id) FROM projectStepWork w2
                                          WHERE w2.projectStepId = s.id AND w2.resourceId = x.stepResourceId
                                            AND w2.testId IS x.testId AND date(w2.appointmentDate) = (CASE WHEN length(@selectedDate) = 8 THEN substr(@selectedDate, 1, 4) || ''-'' || substr(@selectedDate, 5, 2) || ''-'' || substr(@selectedDate, 7, 2) ELSE date(@selectedDate) END))
 WHERE p.disabledAt IS NULL AND p.closedDate IS NULL
 ORDER BY x.stepResourceId, s.projectId, ProjectStepOrder, x.isFix, FixingOrder');

-- TestRepository -> TestableContent: the steps in a release's content plus their ancestor steps (to select a parent);
-- ParentId 0 for a root.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prTesteableContent', '@releaseId', '
WITH RECURSIVE
up(id) AS (
  SELECT c.projectStepId FROM releaseContent c WHERE c.releaseId = @releaseId AND c.disabledAt IS NULL
  UNION
  SELECT s.parentId FROM projectStep s JOIN up ON s.id = up.id WHERE s.parentId IS NOT NULL
)
SELECT s.id AS Id,
       coalesce(s.parentId, 0) AS ParentId,
       coalesce(s.projectId, r.projectId) AS ProjectId,
       r.id AS ReleaseId,
       s.projectStepStatusId AS ProjectStepStatusId,
       coalesce(s.name, '''') AS Name
  FROM up JOIN projectStep s ON s.id = up.id
  JOIN release r ON r.id = @releaseId
 ORDER BY coalesce(s.parentId, 0), coalesce(s.orderBy, 0), coalesce(s.thenBy, 0), s.id');

-- ProjectCommonRepository.UpdateProjectAttributes: for the project of @projectId, @projectStepId or
-- @projectStepWorkId: each step's calculatedPctCompleted = its leaf steps' resourcePctCompleted weighted by
-- estimatedWorkInHour (plain average when no estimate); the project's pctCompleted = its root step's, estimated and
-- realized effort = the sums over its leaf steps. SQLite stores whole decimal values as integers, so the weighted
-- average divides reals, keeping the decimals as SQL Server's decimal division does.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.prUpdateProjectAttributes', '@projectId,@projectStepId,@projectStepWorkId', '
WITH RECURSIVE
pid(id) AS (SELECT coalesce(@projectId,
                         (SELECT projectId FROM projectStep WHERE id = @projectStepId),
                         (SELECT s.projectId FROM projectStepWork w JOIN projectStep s ON s.id = w.projectStepId WHERE w.id = @projectStepWorkId))),
st AS (SELECT * FROM projectStep WHERE projectId = (SELECT id FROM pid) AND disabledAt IS NULL),
leaf AS (
  SELECT s.id, coalesce(s.estimatedWorkInHour, 0) AS w, coalesce(s.resourcePctCompleted, 0) AS pct FROM st s
   WHERE NOT EXISTS (SELECT 1 FROM st c WHERE c.parentId = s.id)
),
anc(ancestorId, leafId, depth) AS (
  SELECT id, id, 0 FROM leaf
  UNION ALL
  SELECT s.parentId, a.leafId, a.depth + 1 FROM anc a JOIN st s ON s.id = a.ancestorId
   WHERE s.parentId IS NOT NULL AND a.depth < 100
),
calc AS (
  SELECT a.ancestorId AS id,
         CASE WHEN sum(l.w) > 0 THEN round(1.0 * sum(l.w * l.pct) / sum(l.w), 2) ELSE round(avg(l.pct), 2) END AS pct
    FROM anc a JOIN leaf l ON l.id = a.leafId
   GROUP BY a.ancestorId
)
UPDATE projectStep
   SET calculatedPctCompleted = coalesce((SELECT calc.pct FROM calc WHERE calc.id = projectStep.id), calculatedPctCompleted)
 WHERE id IN (SELECT id FROM st);
WITH
pid(id) AS (SELECT coalesce(@projectId,
                         (SELECT projectId FROM projectStep WHERE id = @projectStepId),
                         (SELECT s.projectId FROM projectStepWork w JOIN projectStep s ON s.id = w.projectStepId WHERE w.id = @projectStepWorkId))),
st AS (SELECT * FROM projectStep WHERE projectId = (SELECT id FROM pid) AND disabledAt IS NULL),
leaf AS (SELECT s.* FROM st s WHERE NOT EXISTS (SELECT 1 FROM st c WHERE c.parentId = s.id))
UPDATE project
   SET pctCompleted = coalesce((SELECT s.calculatedPctCompleted FROM st s WHERE s.parentId IS NULL ORDER BY s.id LIMIT 1), pctCompleted),
       estimatedEffortInHour = CAST(round(coalesce((SELECT sum(estimatedWorkInHour) FROM leaf), 0)) AS INTEGER),
       realizedEffortInHour = CAST(round(coalesce((SELECT sum(realizedWorkInHour) FROM leaf), 0)) AS INTEGER)
 WHERE id = (SELECT id FROM pid)');

-- PrioritizationRepository.DemandClonePrioritization: creates the next meeting (draft, now, @clonedBy) of the same
-- area, copies the participants and the open items (originalPItemId = first item of the chain, lastPItemId = the copied
-- item) with their resources, cross areas/instances, systems, projects, questionnaires and answers; returns the new id.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('demand.prDemandClonePrioritization', '@fromPrioritizationId,@clonedBy', '
INSERT INTO prioritization (areaId, instanceId, meetingStatusId, scope, meetingDate, location, createdBy, createdAt)
SELECT areaId, instanceId, 1, scope, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime''), location, @clonedBy, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime'')
  FROM prioritization WHERE id = @fromPrioritizationId;
INSERT INTO participant (taxId, systemUserid, prioritizationId)
SELECT taxId, systemUserid, (SELECT max(id) FROM prioritization) FROM participant
 WHERE prioritizationId = @fromPrioritizationId AND EXISTS (SELECT 1 FROM prioritization WHERE id = @fromPrioritizationId);
INSERT INTO prioritizationItem (prioritizationId, projectCriticityId, projectDifficultyId, projectStatusId, projectTypeId, title, description,
                                perpetual, areaPriority, target, estimatedLossAmount, notifyRiskControl, riskControlAcknowledge,
                                createdBy, createdAt, originalPItemId, lastPItemId)
SELECT (SELECT max(id) FROM prioritization), projectCriticityId, projectDifficultyId, projectStatusId, projectTypeId, title, description,
       perpetual, areaPriority, target, estimatedLossAmount, notifyRiskControl, riskControlAcknowledge,
       @clonedBy, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime''), coalesce(originalPItemId, id), id
  FROM prioritizationItem
 WHERE prioritizationId = @fromPrioritizationId AND disabledAt IS NULL AND closedDate IS NULL
 ORDER BY id;
INSERT INTO prioritizationItemResource (prioritizationItemId, resourceTypeId, resourceId, supplierTaxId, budgetItemId, costCenterId,
                                        isInChargeOfProject, hoursPerDay, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost,
                                        currencyId, estimatedCostDate, estimateRationale)
SELECT n.id, r.resourceTypeId, r.resourceId, r.supplierTaxId, r.budgetItemId, r.costCenterId,
       r.isInChargeOfProject, r.hoursPerDay, r.estimatedWork, r.timeUnitId, r.estimatedWorkInHour, r.estimatedCost,
       r.currencyId, r.estimatedCostDate, r.estimateRationale
  FROM prioritizationItemResource r JOIN prioritizationItem n ON n.lastPItemId = r.prioritizationItemId AND n.prioritizationId = (SELECT max(id) FROM prioritization)
 ORDER BY r.id;
INSERT INTO prioritizationItemCrossArea (areaId, prioritizationItemId, createdBy, createdAt)
SELECT c.areaId, n.id, @clonedBy, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime'') FROM prioritizationItemCrossArea c JOIN prioritizationItem n ON n.lastPItemId = c.prioritizationItemId AND n.prioritizationId = (SELECT max(id) FROM prioritization);
INSERT INTO prioritizationItemCrossInstance (instanceId, prioritizationItemId, createdBy, createdAt)
SELECT c.instanceId, n.id, @clonedBy, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime'') FROM prioritizationItemCrossInstance c JOIN prioritizationItem n ON n.lastPItemId = c.prioritizationItemId AND n.prioritizationId = (SELECT max(id) FROM prioritization);
INSERT INTO prioritizationItemSystem (prioritizationItemId, systemId, isVendorBacklog, vendorTicketId, createdBy, createdAt)
SELECT n.id, c.systemId, c.isVendorBacklog, c.vendorTicketId, @clonedBy, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime'')
  FROM prioritizationItemSystem c JOIN prioritizationItem n ON n.lastPItemId = c.prioritizationItemId AND n.prioritizationId = (SELECT max(id) FROM prioritization) WHERE c.disabledAt IS NULL;
INSERT INTO prioritizationItemProject (prioritizationItemId, projectId, createdBy, createdAt)
SELECT n.id, c.projectId, @clonedBy, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime'') FROM prioritizationItemProject c JOIN prioritizationItem n ON n.lastPItemId = c.prioritizationItemId AND n.prioritizationId = (SELECT max(id) FROM prioritization);
INSERT INTO prioritizationItemQuestionaire (prioritizationItemId, questionaireId)
SELECT n.id, c.questionaireId FROM prioritizationItemQuestionaire c JOIN prioritizationItem n ON n.lastPItemId = c.prioritizationItemId AND n.prioritizationId = (SELECT max(id) FROM prioritization);
INSERT INTO questionaireItemAnswer (questionaireItemId, jalnetraTableId, instanceId, objectId, value, createdBy, creationAt)
SELECT a.questionaireItemId, a.jalnetraTableId, a.instanceId, n.id, a.value, @clonedBy, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime'')
  FROM questionaireItemAnswer a
  JOIN jalnetraTable jt ON jt.id = a.jalnetraTableId AND lower(jt.name) LIKE ''%prioritizationitem''
  JOIN prioritizationItem n ON n.lastPItemId = a.objectId AND n.prioritizationId = (SELECT max(id) FROM prioritization)
 WHERE a.disabledAt IS NULL;
SELECT id FROM prioritization
 WHERE id = (SELECT max(id) FROM prioritization) AND EXISTS (SELECT 1 FROM prioritization WHERE id = @fromPrioritizationId) AND id <> @fromPrioritizationId');

-- ProjectStepRepository.GetProjectStepNodeName: the names from the root step down to the step, joined by " / ";
-- without the root (project) level when @flShow1stLevel is 0.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('project.fnProjectStepNodeName', '@id,@flShow1stLevel', '
SELECT coalesce(
         (SELECT group_concat(name, '' / '') FROM (
            WITH RECURSIVE up(id, parentId, name, depth) AS (
              SELECT id, parentId, coalesce(name, ''''), 0 FROM projectStep WHERE id = @id
              UNION ALL
              SELECT p.id, p.parentId, coalesce(p.name, ''''), up.depth + 1 FROM projectStep p JOIN up ON p.id = up.parentId
               WHERE up.depth < 100
            )
            SELECT name FROM up
             WHERE coalesce(@flShow1stLevel, 0) IN (1, ''1'', ''True'', ''true'') OR parentId IS NOT NULL
             ORDER BY depth DESC)),
         (SELECT coalesce(name, '''') FROM projectStep WHERE id = @id))');

-- ProjectCommonRepository.IsUniqueResourceInProjectStep: how many resources of the step (or prioritization item when
-- @table names prioritizationItemResource) are the same user, or the same supplier; 0 = unique.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('core.fnIsUniqueResource', '@table,@id,@resourceTypeId,@resourceId,@supplierTaxId', '
SELECT CASE WHEN lower(@table) LIKE ''%prioritizationitemresource''
  THEN (SELECT count(*) FROM prioritizationItemResource r
         WHERE r.prioritizationItemId = @id
           AND ((@resourceId IS NOT NULL AND r.resourceId = @resourceId)
             OR (@resourceId IS NULL AND @supplierTaxId IS NOT NULL AND r.resourceId IS NULL AND r.supplierTaxId = @supplierTaxId)
             OR (@resourceId IS NULL AND @supplierTaxId IS NULL AND r.resourceId IS NULL AND r.supplierTaxId IS NULL AND r.resourceTypeId = @resourceTypeId)))
  ELSE (SELECT count(*) FROM projectStepResource r
         WHERE r.projectStepId = @id
           AND ((@resourceId IS NOT NULL AND r.resourceId = @resourceId)
             OR (@resourceId IS NULL AND @supplierTaxId IS NOT NULL AND r.resourceId IS NULL AND r.supplierTaxId = @supplierTaxId)
             OR (@resourceId IS NULL AND @supplierTaxId IS NULL AND r.resourceId IS NULL AND r.supplierTaxId IS NULL AND r.resourceTypeId = @resourceTypeId)))
  END');

-- ProjectCommonRepository.IsResource: 1 when types 1/2 name an existing user, or types 3/4 an existing supplier.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('core.fnIsResource', '@resourceTypeId,@resourceId,@supplierTaxId', '
SELECT CASE
  WHEN @resourceTypeId IN (1, 2) THEN EXISTS (SELECT 1 FROM systemUser u WHERE u.id = @resourceId)
  WHEN @resourceTypeId IN (3, 4) THEN EXISTS (SELECT 1 FROM supplier s WHERE s.taxId = @supplierTaxId)
  ELSE 0 END');

-- PrioritizationItemRepository.ChangePrioritizationItemToProject: creates a project ("Not Started") from the item and
-- its meeting, a root step ("Hour", "Real") and the steps of the project template under it (the vital steps when the
-- template has none), links it to the item and returns the new project id. The manager is the item's user resource in charge of
-- type CTC/RTC, else @createdBy.
INSERT INTO storedRoutine (name, parameters, body) VALUES ('demand.prChangePrioritizationItemToProject', '@prioritizationItemId,@projectTemplateId,@createdBy', '
INSERT INTO project (parentId, instanceId, areaId, systemId, costCenterId, projectCriticityId, projectDifficultyId, projectStatusId, projectTypeId,
                     title, description, target, estimatedEffortInHour, realizedEffortInHour, orderBy, thenBy, projectManagerId,
                     createdBy, createdAt, hoursByDay, pctCompleted, projectCostCalcMethodId)
SELECT NULL,
       coalesce(m.instanceId, tpl.instanceId, (SELECT min(id) FROM instance)),
       m.areaId,
       (SELECT min(s.systemId) FROM prioritizationItemSystem s WHERE s.prioritizationItemId = pi.id AND s.disabledAt IS NULL),
       (SELECT r.costCenterId FROM prioritizationItemResource r WHERE r.prioritizationItemId = pi.id AND r.costCenterId IS NOT NULL ORDER BY r.id LIMIT 1),
       pi.projectCriticityId,
       pi.projectDifficultyId,
       coalesce((SELECT min(id) FROM projectStatus WHERE title LIKE ''%Not Started%''), (SELECT projectStatusId FROM prioritizationItem WHERE id = @prioritizationItemId)),
       coalesce(tpl.projectTypeId, pi.projectTypeId),
       pi.title,
       pi.description,
       pi.target,
       0, 0, '''', '''',
       coalesce((SELECT r.resourceId FROM prioritizationItemResource r
                   JOIN resourceType rt ON rt.id = r.resourceTypeId
                   JOIN systemUser u ON u.id = r.resourceId
                  WHERE r.prioritizationItemId = pi.id AND r.isInChargeOfProject = ''Y''
                    AND (rt.title LIKE ''%CTC%'' OR rt.title LIKE ''%RTC%'') ORDER BY r.id LIMIT 1), @createdBy),
       @createdBy,
       strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime''),
       coalesce(tpl.hoursByDay, 8),
       0,
       coalesce((SELECT min(id) FROM projectCostCalcMethod), 1)
  FROM prioritizationItem pi
  JOIN prioritization m ON m.id = pi.prioritizationId
  LEFT JOIN projectTemplate tpl ON tpl.id = @projectTemplateId
 WHERE pi.id = @prioritizationItemId;
INSERT INTO projectStep (parentId, projectId, projectStepStatusId, name, publish, testeable, calculatedPctCompleted, resourcePctCompleted,
                         estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost, currencyId, createdBy, creationAt,
                         realizedWorkInHour, realizedCost, stepType, isManualSchedule, projectStepCostCalcMethodId)
SELECT NULL, p.id, p.projectStatusId, p.title, ''N'', ''N'', 0, 0, 0,
       coalesce((SELECT min(id) FROM timeUnit WHERE title = ''Hour''), (SELECT min(id) FROM timeUnit)),
       0, 0,
       coalesce((SELECT min(id) FROM currency WHERE title = ''Real''), (SELECT min(id) FROM currency)),
       p.createdBy, p.createdAt, 0, 0, ''R'', ''N'', p.projectCostCalcMethodId
  FROM project p
 WHERE p.id = (SELECT max(id) FROM project) AND p.createdBy = @createdBy
   AND NOT EXISTS (SELECT 1 FROM projectStep s WHERE s.projectId = p.id)
   AND EXISTS (SELECT 1 FROM prioritizationItem WHERE id = @prioritizationItemId) AND NOT EXISTS (SELECT 1 FROM prioritizationItemProject x WHERE x.projectId = (SELECT max(id) FROM project));
WITH RECURSIVE tpl(id, depth) AS (
  SELECT t.id, 0 FROM projectStepTemplate t
   WHERE t.parentId = (SELECT min(id) FROM projectStepTemplate WHERE projectTemplateId = @projectTemplateId AND parentId IS NULL) AND t.disabledAt IS NULL
  UNION ALL
  SELECT t.id, tpl.depth + 1 FROM projectStepTemplate t JOIN tpl ON t.parentId = tpl.id
   WHERE t.disabledAt IS NULL AND tpl.depth < 100
)
INSERT INTO projectStep (parentId, projectId, projectStepStatusId, name, note, outstanding, unitTestScript, publish, testeable,
                         calculatedPctCompleted, resourcePctCompleted, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost,
                         currencyId, orderBy, thenBy, createdBy, creationAt, realizedWorkInHour, realizedCost, stepType,
                         isManualSchedule, projectStepCostCalcMethodId)
SELECT NULL, r.projectId, r.projectStepStatusId, t.name, t.note, t.outstanding, t.unitTestScript, t.publish, t.testeable,
       0, 0, t.estimatedWork, t.timeUnitId, t.estimatedWorkInHour, t.estimatedCost,
       t.currencyId, t.orderBy, t.thenBy, r.createdBy, r.creationAt, 0, 0, t.stepType,
       ''N'', r.projectStepCostCalcMethodId
  FROM tpl JOIN projectStepTemplate t ON t.id = tpl.id
  JOIN projectStep r ON r.id = (SELECT min(id) FROM projectStep WHERE projectId = (SELECT max(id) FROM project) AND parentId IS NULL) AND r.createdBy = @createdBy
 WHERE NOT EXISTS (SELECT 1 FROM projectStep s WHERE s.projectId = r.projectId AND s.parentId IS NOT NULL)
   AND EXISTS (SELECT 1 FROM prioritizationItem WHERE id = @prioritizationItemId) AND NOT EXISTS (SELECT 1 FROM prioritizationItemProject x WHERE x.projectId = (SELECT max(id) FROM project))
 ORDER BY t.id;
WITH RECURSIVE tpl(id, depth) AS (
  SELECT t.id, 0 FROM projectStepTemplate t
   WHERE t.parentId = (SELECT min(id) FROM projectStepTemplate WHERE projectTemplateId = @projectTemplateId AND parentId IS NULL) AND t.disabledAt IS NULL
  UNION ALL
  SELECT t.id, tpl.depth + 1 FROM projectStepTemplate t JOIN tpl ON t.parentId = tpl.id
   WHERE t.disabledAt IS NULL AND tpl.depth < 100
),
tmap AS (SELECT t.id AS tplId, t.parentId AS tplParentId, ROW_NUMBER() OVER (ORDER BY t.id) AS rn
           FROM tpl JOIN projectStepTemplate t ON t.id = tpl.id),
smap AS (SELECT s.id AS stepId, ROW_NUMBER() OVER (ORDER BY s.id) AS rn
           FROM projectStep s WHERE s.projectId = (SELECT max(id) FROM project) AND s.parentId IS NULL AND s.id > (SELECT min(id) FROM projectStep WHERE projectId = (SELECT max(id) FROM project) AND parentId IS NULL)),
m AS (SELECT tmap.tplId, tmap.tplParentId, smap.stepId FROM tmap JOIN smap ON smap.rn = tmap.rn)
UPDATE projectStep
   SET parentId = coalesce((SELECT pm.stepId FROM m JOIN m pm ON pm.tplId = m.tplParentId WHERE m.stepId = projectStep.id), (SELECT min(id) FROM projectStep WHERE projectId = (SELECT max(id) FROM project) AND parentId IS NULL))
 WHERE id IN (SELECT stepId FROM m) AND EXISTS (SELECT 1 FROM prioritizationItem WHERE id = @prioritizationItemId) AND NOT EXISTS (SELECT 1 FROM prioritizationItemProject x WHERE x.projectId = (SELECT max(id) FROM project));
INSERT INTO projectStep (parentId, projectId, projectStepStatusId, name, note, outstanding, unitTestScript, publish, testeable,
                         calculatedPctCompleted, resourcePctCompleted, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost,
                         currencyId, orderBy, thenBy, createdBy, creationAt, realizedWorkInHour, realizedCost, stepType,
                         isManualSchedule, projectStepCostCalcMethodId)
SELECT r.id, r.projectId, r.projectStepStatusId, v.name, v.note, v.outstanding, v.unitTestScript, v.publish, v.testeable,
       0, 0, v.estimatedWork, v.timeUnitId, v.estimatedWorkInHour, v.estimatedCost,
       v.currencyId, v.orderBy, v.thenBy, r.createdBy, r.creationAt, 0, 0, v.stepType,
       ''N'', r.projectStepCostCalcMethodId
  FROM projectTemplateVitalStep v
  JOIN projectStep r ON r.id = (SELECT min(id) FROM projectStep WHERE projectId = (SELECT max(id) FROM project) AND parentId IS NULL) AND r.createdBy = @createdBy
 WHERE v.disabledAt IS NULL AND (SELECT min(id) FROM projectStepTemplate WHERE projectTemplateId = @projectTemplateId AND parentId IS NULL) IS NULL
   AND NOT EXISTS (SELECT 1 FROM projectStep s WHERE s.projectId = r.projectId AND s.parentId IS NOT NULL)
   AND EXISTS (SELECT 1 FROM prioritizationItem WHERE id = @prioritizationItemId) AND NOT EXISTS (SELECT 1 FROM prioritizationItemProject x WHERE x.projectId = (SELECT max(id) FROM project))
 ORDER BY v.orderBy, v.id;
INSERT INTO prioritizationItemProject (prioritizationItemId, projectId, createdBy, createdAt)
SELECT @prioritizationItemId, p.id, @createdBy, strftime(''%Y-%m-%d %H:%M:%f'', ''now'', ''localtime'')
  FROM project p
 WHERE p.id = (SELECT max(id) FROM project) AND p.createdBy = @createdBy AND EXISTS (SELECT 1 FROM prioritizationItem WHERE id = @prioritizationItemId)
   AND NOT EXISTS (SELECT 1 FROM prioritizationItemProject x WHERE x.prioritizationItemId = @prioritizationItemId AND x.projectId = p.id);
WITH st AS (SELECT * FROM projectStep WHERE projectId = (SELECT max(id) FROM project) AND disabledAt IS NULL),
leaf AS (SELECT s.* FROM st s WHERE NOT EXISTS (SELECT 1 FROM st c WHERE c.parentId = s.id))
UPDATE project
   SET estimatedEffortInHour = CAST(round(coalesce((SELECT sum(estimatedWorkInHour) FROM leaf), 0)) AS INTEGER)
 WHERE id = (SELECT max(id) FROM project)
   AND EXISTS (SELECT 1 FROM prioritizationItemProject x WHERE x.prioritizationItemId = @prioritizationItemId AND x.projectId = project.id);
SELECT x.projectId FROM prioritizationItemProject x
 WHERE x.prioritizationItemId = @prioritizationItemId AND x.projectId = (SELECT max(id) FROM project)');
