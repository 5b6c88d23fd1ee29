-- Stands in for the branch log database: one AuditTrail row per changed entity (UnitOfWork.Commit with auditing on).
CREATE TABLE IF NOT EXISTS AuditTrail (
  AuditTrailId INTEGER PRIMARY KEY AUTOINCREMENT, TableName nvarchar(250), KeyValue nvarchar(250), Action nvarchar(50),
  ActionBy int, IPAddress nvarchar(50), MenuCode int, WinUserName nvarchar(250), ActionDate datetime);
