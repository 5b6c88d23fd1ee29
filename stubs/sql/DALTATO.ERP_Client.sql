-- Stands in for the ERP client database: the configured branch (BranchId 1) and its country setting; @Server is the folder of this database.
CREATE TABLE IF NOT EXISTS Branches (
  BranchId int PRIMARY KEY, PayrollServerName nvarchar(250), PayrollDataBaseName nvarchar(250),
  LogDatabaseName nvarchar(250), DCenterFolderName nvarchar(250), Serial int NOT NULL DEFAULT 0);
INSERT OR IGNORE INTO Branches (BranchId, PayrollServerName, PayrollDataBaseName, LogDatabaseName, DCenterFolderName, Serial)
VALUES (1, @Server, 'HR_Payroll', 'HR_Log', 'Branch1', 1);

CREATE TABLE IF NOT EXISTS AppSettingsBranches (
  BranchId int NOT NULL, AppSettingId int NOT NULL, ValueSetting nvarchar(250), PRIMARY KEY (BranchId, AppSettingId));
INSERT OR IGNORE INTO AppSettingsBranches (BranchId, AppSettingId, ValueSetting) VALUES (1, 3, 'EG');
