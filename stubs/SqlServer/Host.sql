-- Stand-in for the hospital's other systems, not their real code: what the library only reads.
-- PASSWORD: the user system's employees and departments. REPORTS..sp_Doh_ChapterN: the EMR's procedures,
-- each returning the EMR's rows (HfHudCode NULL) of its section's table for the year it is given.
CREATE TABLE PASSWORD..tbPasswordMain (
    EmployeeId NVARCHAR(50),
    LastName NVARCHAR(100),
    FirstName NVARCHAR(100),
    MiddleName NVARCHAR(100),
    Position NVARCHAR(100),
    DepartmentID NVARCHAR(50),
    OriginalDepartment NVARCHAR(50)
)
GO

CREATE TABLE PASSWORD..tbPasswordDepartment (
    DepartmentId NVARCHAR(50),
    Department NVARCHAR(100)
)
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter1 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohGeneralClassification WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter2 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohQualityManagement WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter3 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohBedCapacity WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter4 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohSummaryOfPatients WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter5 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesSpecialty WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter6 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesSpecialtyOthers WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter7 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesMorbidity WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter8 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesNumberDeliveries WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter9 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesOPV WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter10 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesOPD WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter11 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesER WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter12 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesTesting WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter13 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohDischargesEV WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter14 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohOperationsDeaths WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter15 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohOperationsMortalityDeaths WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter16 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohOperationsHAI WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter17 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohOperationsMajorOpt WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter18 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohOperationsMinorOpt WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter19 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohStaffingPattern WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter20 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohStaffingPatternOthers WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter21 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohExpenses WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO

CREATE PROCEDURE REPORTS..sp_Doh_Chapter22 @ReportingYear NVARCHAR(10) AS
SELECT * FROM REPORTS..tbDohRevenues WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear
GO
