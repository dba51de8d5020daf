-- The REPORTS database of the DOH annual statistics report: one table a report section, saved per ReportingYear.
-- Rows with HfHudCode set are the hospital's own entries; rows with HfHudCode NULL are the figures the EMR produced.
-- Run in the REPORTS database.

CREATE TABLE tbDohGeneralClassification (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    ServiceCapabilityCode NVARCHAR(255),
    GeneralCode NVARCHAR(255),
    SpecialtyCode NVARCHAR(255),
    SpecialtySpecify NVARCHAR(MAX),
    TraumaCapabilityCode NVARCHAR(255),
    NatureOfOwnershipCode NVARCHAR(255),
    GovernmentCode NVARCHAR(255),
    NationalCode NVARCHAR(255),
    LocalCode NVARCHAR(255),
    PrivateCode NVARCHAR(255),
    OwnershipOthers NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohQualityManagement (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    QualityMgmtType NVARCHAR(255),
    IadDescription NVARCHAR(MAX),
    CertifyingBody NVARCHAR(255),
    PhilhealthAccreditationCode NVARCHAR(255),
    ValidityFrom DATETIME,
    ValidityTo DATETIME,
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohBedCapacity (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    AuthorizeBedCapacity NVARCHAR(255),
    ImplementingBed NVARCHAR(255),
    BedOccupancyRate NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohSummaryOfPatients (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    TotalInPatients NVARCHAR(255),
    TotalNewborn NVARCHAR(255),
    TotalDischarges NVARCHAR(255),
    TotalPad NVARCHAR(255),
    TotalIbd NVARCHAR(255),
    TotalInpatientTransTo NVARCHAR(255),
    TotalInpatientTransFrom NVARCHAR(255),
    TotalPatientsRemaining NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesSpecialty (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    TypeOfService NVARCHAR(255),
    NoPatients NVARCHAR(255),
    Totallengthstay NVARCHAR(255),
    NpPay NVARCHAR(255),
    NphServiceCharity NVARCHAR(255),
    NphTotal NVARCHAR(255),
    PhPay NVARCHAR(255),
    PhService NVARCHAR(255),
    PhTotal NVARCHAR(255),
    Hmo NVARCHAR(255),
    Owwa NVARCHAR(255),
    RecoveredImproved NVARCHAR(255),
    Transferred NVARCHAR(255),
    Hama NVARCHAR(255),
    Absconded NVARCHAR(255),
    Unimproved NVARCHAR(255),
    DeathsBelow48 NVARCHAR(255),
    DeathsOver48 NVARCHAR(255),
    TotalDeaths NVARCHAR(255),
    TotalDischarges NVARCHAR(255),
    Remarks NVARCHAR(MAX),
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesSpecialtyOthers (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    OtherTypeOfServiceSpecify NVARCHAR(255),
    NoPatients NVARCHAR(255),
    Totallengthstay NVARCHAR(255),
    NpPay NVARCHAR(255),
    NphServiceCharity NVARCHAR(255),
    NphTotal NVARCHAR(255),
    PhPay NVARCHAR(255),
    PhService NVARCHAR(255),
    PhTotal NVARCHAR(255),
    Hmo NVARCHAR(255),
    Owwa NVARCHAR(255),
    RecoveredImproved NVARCHAR(255),
    Transferred NVARCHAR(255),
    Hama NVARCHAR(255),
    Absconded NVARCHAR(255),
    Unimproved NVARCHAR(255),
    DeathsBelow48 NVARCHAR(255),
    DeathsOver48 NVARCHAR(255),
    TotalDeaths NVARCHAR(255),
    TotalDischarges NVARCHAR(255),
    Remarks NVARCHAR(MAX),
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesMorbidity (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    icd10desc NVARCHAR(MAX),
    munder1 NVARCHAR(255),
    funder1 NVARCHAR(255),
    m1to4 NVARCHAR(255),
    f1to4 NVARCHAR(255),
    m5to9 NVARCHAR(255),
    f5to9 NVARCHAR(255),
    m10to14 NVARCHAR(255),
    f10to14 NVARCHAR(255),
    m15to19 NVARCHAR(255),
    f15to19 NVARCHAR(255),
    m20to24 NVARCHAR(255),
    f20to24 NVARCHAR(255),
    m25to29 NVARCHAR(255),
    f25to29 NVARCHAR(255),
    m30to34 NVARCHAR(255),
    f30to34 NVARCHAR(255),
    m35to39 NVARCHAR(255),
    f35to39 NVARCHAR(255),
    m40to44 NVARCHAR(255),
    f40to44 NVARCHAR(255),
    m45to49 NVARCHAR(255),
    f45to49 NVARCHAR(255),
    m50to54 NVARCHAR(255),
    f50to54 NVARCHAR(255),
    m55to59 NVARCHAR(255),
    f55to59 NVARCHAR(255),
    m60to64 NVARCHAR(255),
    f60to64 NVARCHAR(255),
    m65to69 NVARCHAR(255),
    f65to69 NVARCHAR(255),
    m70over NVARCHAR(255),
    f70over NVARCHAR(255),
    msubtotal NVARCHAR(255),
    fsubtotal NVARCHAR(255),
    grandtotal NVARCHAR(255),
    icd10code NVARCHAR(255),
    icd10category NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesNumberDeliveries (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    TotalifDelivery NVARCHAR(255),
    TotalLbvDelivery NVARCHAR(255),
    TotalLbcDelivery NVARCHAR(255),
    TotalOtherDelivery NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesOPV (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    NewPatient NVARCHAR(255),
    ReVisit NVARCHAR(255),
    Adult NVARCHAR(255),
    Pediatric NVARCHAR(255),
    AdultGeneralMedicine NVARCHAR(255),
    SpecialtyNonSurgical NVARCHAR(255),
    Surgical NVARCHAR(255),
    Antenatal NVARCHAR(255),
    PostNatal NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    ReportedDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesOPD (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    OpdConsultations NVARCHAR(255),
    Number NVARCHAR(255),
    Icd10Code NVARCHAR(255),
    Icd10Category NVARCHAR(255),
    TransactionDateTime DATETIME,
    ReportingYear NVARCHAR(255),
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesER (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    ErConsultations NVARCHAR(255),
    Number NVARCHAR(255),
    Icd10Code NVARCHAR(255),
    Icd10Category NVARCHAR(255),
    TransactionDateTime DATETIME,
    ReportingYear NVARCHAR(255),
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesTesting (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    TestingGroup NVARCHAR(255),
    Testing NVARCHAR(255),
    Number NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohDischargesEV (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    EmergencyVisits NVARCHAR(255),
    EmergencyVisitsAdult NVARCHAR(255),
    EmergencyVisitsPediatric NVARCHAR(255),
    EvFromFacilityToAnother NVARCHAR(255),
    TransactionDateTime DATETIME,
    ReportingYear NVARCHAR(255),
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohOperationsDeaths (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    TotalDeaths NVARCHAR(255),
    TotalDeaths48Down NVARCHAR(255),
    TotalDeaths48Up NVARCHAR(255),
    TotalerDeaths NVARCHAR(255),
    TotalDoa NVARCHAR(255),
    TotalStillBirths NVARCHAR(255),
    TotalNeonatalDeaths NVARCHAR(255),
    TotalMaternalDeaths NVARCHAR(255),
    TotalDeathsNewborn NVARCHAR(255),
    TotalDischargeDeaths NVARCHAR(255),
    GrossDeathRate NVARCHAR(255),
    NdrNumerator NVARCHAR(255),
    NdrDenominator NVARCHAR(255),
    NetDeathRate NVARCHAR(255),
    TransactionDateTime DATETIME,
    ReportingYear NVARCHAR(255),
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohOperationsMortalityDeaths (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    icd10desc NVARCHAR(MAX),
    munder1 NVARCHAR(255),
    funder1 NVARCHAR(255),
    m1to4 NVARCHAR(255),
    f1to4 NVARCHAR(255),
    m5to9 NVARCHAR(255),
    f5to9 NVARCHAR(255),
    m10to14 NVARCHAR(255),
    f10to14 NVARCHAR(255),
    m15to19 NVARCHAR(255),
    f15to19 NVARCHAR(255),
    m20to24 NVARCHAR(255),
    f20to24 NVARCHAR(255),
    m25to29 NVARCHAR(255),
    f25to29 NVARCHAR(255),
    m30to34 NVARCHAR(255),
    f30to34 NVARCHAR(255),
    m35to39 NVARCHAR(255),
    f35to39 NVARCHAR(255),
    m40to44 NVARCHAR(255),
    f40to44 NVARCHAR(255),
    m45to49 NVARCHAR(255),
    f45to49 NVARCHAR(255),
    m50to54 NVARCHAR(255),
    f50to54 NVARCHAR(255),
    m55to59 NVARCHAR(255),
    f55to59 NVARCHAR(255),
    m60to64 NVARCHAR(255),
    f60to64 NVARCHAR(255),
    m65to69 NVARCHAR(255),
    f65to69 NVARCHAR(255),
    m70over NVARCHAR(255),
    f70over NVARCHAR(255),
    msubtotal NVARCHAR(255),
    fsubtotal NVARCHAR(255),
    grandtotal NVARCHAR(255),
    icd10code NVARCHAR(255),
    icd10category NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohOperationsHAI (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    NumHai NVARCHAR(255),
    NumDischarges NVARCHAR(255),
    InfectionRate NVARCHAR(255),
    PatientNumVap NVARCHAR(255),
    TotalVentilatorDays NVARCHAR(255),
    ResultVap NVARCHAR(255),
    PatientNumBsi NVARCHAR(255),
    TotalNumCentralline NVARCHAR(255),
    ResultBsi NVARCHAR(255),
    PatientNumUti NVARCHAR(255),
    TotalCatheterDays NVARCHAR(255),
    ResultUti NVARCHAR(255),
    NumSsi NVARCHAR(255),
    TotalProceduresDone NVARCHAR(255),
    ResultSsi NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohOperationsMajorOpt (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    OperationCode NVARCHAR(255),
    SurgicalOperation NVARCHAR(MAX),
    Number INT,
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohOperationsMinorOpt (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    OperationCode NVARCHAR(255),
    SurgicalOperation NVARCHAR(MAX),
    Number INT,
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohStaffingPattern (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    ProfessionDesignation NVARCHAR(255),
    SpecialtyBoardCertified NVARCHAR(255),
    Fulltime40Permanent NVARCHAR(255),
    Fulltime40Contractual NVARCHAR(255),
    ParttimePermanent NVARCHAR(255),
    ParttimeContractual NVARCHAR(255),
    ActiveRotatingAffiliate NVARCHAR(255),
    OutSourced NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohStaffingPatternOthers (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    Parent NVARCHAR(255),
    ProfessionDesignation NVARCHAR(255),
    SpecialtyBoardCertified NVARCHAR(255),
    Fulltime40Permanent NVARCHAR(255),
    Fulltime40Contractual NVARCHAR(255),
    ParttimePermanent NVARCHAR(255),
    ParttimeContractual NVARCHAR(255),
    ActiveRotatingAffiliate NVARCHAR(255),
    OutSourced NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohExpenses (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    SalariesWages NVARCHAR(255),
    EmployeeBenefits NVARCHAR(255),
    Allowances NVARCHAR(255),
    TotalPs NVARCHAR(255),
    TotalAmountMedicine NVARCHAR(255),
    TotalAmountMedicalSupplies NVARCHAR(255),
    TotalAmountUtilities NVARCHAR(255),
    TotalAmountNonMedicalservice NVARCHAR(255),
    TotalMooe NVARCHAR(255),
    AmountInfrastructure NVARCHAR(255),
    AmountEquipment NVARCHAR(255),
    TotalCo NVARCHAR(255),
    GrandTotal NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohRevenues (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    AmountFromDoh NVARCHAR(255),
    AmountFromLgu NVARCHAR(255),
    AmountFromDonor NVARCHAR(255),
    AmountFromPrivateOrg NVARCHAR(255),
    AmountFromPhilhealth NVARCHAR(255),
    AmountFromPatient NVARCHAR(255),
    AmountFromReimbursement NVARCHAR(255),
    AmountFromOtherSources NVARCHAR(255),
    GrandTotal NVARCHAR(255),
    ReportingYear NVARCHAR(255),
    TransactionDateTime DATETIME,
    Draft BIT,
    DraftDateTime DATETIME,
    Version INT,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohSubmittedReport (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HfHudCode NVARCHAR(255) NULL,
    ReportingYear NVARCHAR(255),
    ReportingStatus NVARCHAR(255),
    ReportedBy NVARCHAR(255),
    Designation NVARCHAR(255),
    Section NVARCHAR(255),
    Department NVARCHAR(255),
    DateReported DATETIME,
    InsertDateTime DATETIME
)
GO

CREATE TABLE tbDohRememberUser (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    EmployeeCode NVARCHAR(255),
    Username NVARCHAR(255),
    Password NVARCHAR(255)
)
GO

CREATE TABLE tbDohSystemSettings (
    HfHudCode NVARCHAR(255) NULL,
    IsDemoMode BIT,
    WebServiceKey NVARCHAR(255)
)
GO

-- Each report section that holds the hospital's entry for a year, with its status: Draft while any of its rows is a draft.
CREATE VIEW vwDohReports AS
SELECT 'tbDohGeneralClassification' AS [Table], 'General Classification' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohGeneralClassification WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohQualityManagement' AS [Table], 'Quality Management' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohQualityManagement WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohBedCapacity' AS [Table], 'Bed Capacity' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohBedCapacity WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohSummaryOfPatients' AS [Table], 'Summary of Patients' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohSummaryOfPatients WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesSpecialty' AS [Table], 'Discharges: Type of Service' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesSpecialty WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesSpecialtyOthers' AS [Table], 'Discharges: Other Type of Service' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesSpecialtyOthers WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesMorbidity' AS [Table], 'Discharges: Morbidity' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesMorbidity WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesNumberDeliveries' AS [Table], 'Discharges: Number of Deliveries' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesNumberDeliveries WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesOPV' AS [Table], 'Discharges: Outpatient Visits' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesOPV WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesOPD' AS [Table], 'Discharges: OPD Consultations' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesOPD WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesER' AS [Table], 'Discharges: ER Consultations' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesER WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesTesting' AS [Table], 'Discharges: Results of Tests' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesTesting WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohDischargesEV' AS [Table], 'Discharges: Emergency Visits' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohDischargesEV WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohOperationsDeaths' AS [Table], 'Operations: Deaths' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohOperationsDeaths WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohOperationsMortalityDeaths' AS [Table], 'Operations: Mortality by Disease' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohOperationsMortalityDeaths WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohOperationsHAI' AS [Table], 'Operations: Health-care Associated Infections' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohOperationsHAI WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohOperationsMajorOpt' AS [Table], 'Operations: Major Operations' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohOperationsMajorOpt WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohOperationsMinorOpt' AS [Table], 'Operations: Minor Operations' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohOperationsMinorOpt WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohStaffingPattern' AS [Table], 'Staffing Pattern' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohStaffingPattern WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohStaffingPatternOthers' AS [Table], 'Staffing Pattern: Others' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohStaffingPatternOthers WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohExpenses' AS [Table], 'Expenses' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohExpenses WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
UNION ALL
SELECT 'tbDohRevenues' AS [Table], 'Revenues' AS Description, ReportingYear,
       CASE WHEN MAX(CAST(Draft AS INT)) = 1 THEN 'Draft' ELSE 'Final' END AS ReportingStatus
FROM tbDohRevenues WHERE HfHudCode IS NOT NULL GROUP BY ReportingYear
GO
