-- Stands in for the host-owned part of the branch database HR_Branch; runs after EnsureCreated has made the model tables.
CREATE TABLE IF NOT EXISTS HRStatus (HRStatusCode int PRIMARY KEY, HRActive bit NOT NULL DEFAULT 1, Name nvarchar(250), Arabic_Name nvarchar(250));
INSERT OR IGNORE INTO HRStatus (HRStatusCode, HRActive, Name, Arabic_Name) VALUES (1, 1, 'Active', 'فعال');

CREATE TABLE IF NOT EXISTS MobileToken (Token nvarchar(500) NOT NULL, SecurityUserCode int NOT NULL);

-- Payroll net results of the closed year below (EmployeeRepo reads ResultNet followed by the latest closed year).
CREATE TABLE IF NOT EXISTS ResultNet2024 (EmployeeCode int NOT NULL);
INSERT OR IGNORE INTO Closings (Pyear, Period, CloseDate) VALUES (2024, 12, '2024-12-31 00:00:00');

INSERT OR IGNORE INTO ConfigParameter (ConfigKey, ConfigValue) VALUES
  ('WFStartPeriodTransaction', '1'), ('AttendDisplayResignationEmployee', 'false'), ('ReadTimeAttandancePayRoll', 'false'),
  ('SyncDataFromERPToPayroll', 'false'), ('LocationManadatory', 'false'), ('WFShowHijriDate', 'false');
