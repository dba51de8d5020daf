using BelriVik.Library.Models;
using System.Collections.Generic;

namespace BelriVik.Library.DbContract
{
    /// <summary>
    /// Contract for every read and write the reporting screens make against the local database,
    /// plus the lookups against the EMR database. Each report section sits in its own region and
    /// has its own model type.
    /// </summary>
    public interface ILocalDbData
    {
        /* LOCAL DATABASE QUERY */

        #region REMEMBER USER ACCOUNT

        /// <summary>
        /// Add Remember User
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddRememberUser(RememberUserDbModel dbObj);

        /// <summary>
        /// Update Remember User
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateRememberUser(RememberUserDbModel dbObj);

        /// <summary>
        /// Delete Remember User
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        int DeleteRememberUser(string employeeId);

        /// <summary>
        /// Get User Information from Local Database
        /// </summary>
        /// <param name="employeeCode"></param>
        /// <returns></returns>
        RememberUserDbModel GetRememberUserByEmpCode(string employeeCode);

        /// <summary>
        /// Get User Account Information: Local Database
        /// </summary>
        /// <param name="employeeCode"></param>
        /// <param name="departmentCode"></param>
        /// <returns></returns>
        UserAccountDbModel GetUserAccountInfo(string employeeCode, string departmentCode);

        #endregion


        #region GENERAL CLASSIFICATION (LOCAL DATABASE)
        /// <summary>
        /// Get All General Classification
        /// </summary>
        /// <returns></returns>
        IEnumerable<GeneralClassificationDbModel> GetGeneralClassificationList();

        /// <summary>
        /// Get All General Classification By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<GeneralClassificationDbModel> GetGeneralClassificationListByYear(string year);

        /// <summary>
        /// Add new General Classification
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddGeneralClassification(GeneralClassificationDbModel dbObj);

        /// <summary>
        /// Update General Classification
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateGeneralClassification(GeneralClassificationDbModel dbObj);

        /// <summary>
        /// Get General Classification by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        GeneralClassificationDbModel GetGenClassificationById(int id);

        /// <summary>
        /// Get General Classification by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        GeneralClassificationDbModel GetGenClassificationByYear(string year);

        /// <summary>
        /// Get General Classification by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        GeneralClassificationDbModel GetEmrGenClassificationByYear(string year);
        #endregion

        #region QUALITY MANAGEMENT (LOCAL DATABASE)

        /// <summary>
        /// Get All Quality Management
        /// </summary>
        /// <returns></returns>
        IEnumerable<QualityManagementDbModel> GetQualityManagementList();

        /// <summary>
        /// Get All Quality Management by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<QualityManagementDbModel> GetQualityManagementListByYear(string year);

        /// <summary>
        /// Get All Quality Management by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<QualityManagementDbModel> GetEmrQualityManagementListByYear(string year);

        /// <summary>
        /// Add new Quality Management
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddQualityManagement(QualityManagementDbModel dbObj);

        /// <summary>
        /// Update Quality Management
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateQualityManagement(QualityManagementDbModel dbObj);

        /// <summary>
        /// Get Quality Management by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        QualityManagementDbModel GetQualityManagementById(int id);

        /// <summary>
        /// Get Quality Management by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        QualityManagementDbModel GetQualityManagementByYear(string year);

        /// <summary>
        /// Get Quality Management by QManagement Type and Year
        /// </summary>
        /// <param name="type"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        QualityManagementDbModel GetQualityManagementByQMgmtType(string type, string year);
        #endregion


        #region BED CAPACITY (LOCAL DATABASE)

        /// <summary>
        /// Get All Bed Capacity
        /// </summary>
        /// <returns></returns>
        IEnumerable<BedCapacityDbModel> GetBedCapacityList();

        /// <summary>
        /// Get All Bed Capacity By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<BedCapacityDbModel> GetBedCapacityListByYear(string year);

        /// <summary>
        /// Add new Bed Capacity
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddBedCapacity(BedCapacityDbModel dbObj);

        /// <summary>
        /// Update Bed Capacity
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateBedCapacity(BedCapacityDbModel dbObj);

        /// <summary>
        /// Get Bed Capacity by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        BedCapacityDbModel GetBedCapacityId(int id);

        /// <summary>
        /// Get Bed Capacity by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        BedCapacityDbModel GetBedCapacityByYear(string year);

        /// <summary>
        /// Get Bed Capacity by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        BedCapacityDbModel GetEmrBedCapacityByYear(string year);
        #endregion

        #region SUMMARY OF PATIENTS (LOCAL DATABASE)
        /// <summary>
        /// Get All Summary of Patients
        /// </summary>
        /// <returns></returns>
        IEnumerable<SummaryOfPatientsDbModel> GetSummaryOfPatientsList();

        /// <summary>
        /// Get All Summary of Patients By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<SummaryOfPatientsDbModel> GetSummaryOfPatientsListByYear(string year);

        /// <summary>
        /// Add new Summary of Patients
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddSummaryOfPatients(SummaryOfPatientsDbModel dbObj);

        /// <summary>
        /// Update Summary of Patients
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateSummaryOfPatients(SummaryOfPatientsDbModel dbObj);

        /// <summary>
        /// Get Summary of Patients by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        SummaryOfPatientsDbModel GetSummaryOfPatientsId(int id);

        /// <summary>
        /// Get Summary of Patients by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        SummaryOfPatientsDbModel GetSummaryOfPatientsByYear(string year);

        /// <summary>
        /// Get Summary Of Patients BY YEAR: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        SummaryOfPatientsDbModel GetEmrSummaryOfPatientsByYear(string year);
        #endregion
        #region DISCHARGES BY TYPE OF SERVICE (LOCAL DATABASE)

        /// <summary>
        /// Get All Discharges by Specialty
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesSpecialtyDbModel> GetDischargesSpecialtyList();

        /// <summary>
        /// Get All Discharges by Specialty By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesSpecialtyDbModel> GetDischargesSpecialtyListByYear(string year);

        /// <summary>
        /// Get All Discharges by Specialty By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesSpecialtyDbModel> GetEmrDischargesSpecialtyListByYear(string year);
        /// <summary>
        /// Add new Discharges by Specialty
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesSpecialty(DischargesSpecialtyDbModel dbObj);

        /// <summary>
        /// Update Discharges by Specialty
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesSpecialty(DischargesSpecialtyDbModel dbObj);

        /// <summary>
        /// Get Discharges by Specialty by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesSpecialtyDbModel GetDischargesSpecialtyId(int id);

        /// <summary>
        /// Get Discharges by Specialty by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesSpecialtyDbModel GetDischargesSpecialtyByYear(string year);

        /// <summary>
        /// Get Discharges by Specialty by TypeOfService and Year
        /// </summary>
        /// <param name="typeOfService"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesSpecialtyDbModel GetDischargesSpecialtyByTypeOfService(string typeOfService, string year);

        /// <summary>
        /// Get All Discharges by Specialty - Others
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesSpecialtyDbModel> GetDischargesSpecialtyOthersList();

        /// <summary>
        /// Get All Discharges by Specialty - Others By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesSpecialtyDbModel> GetDischargesSpecialtyOthersListByYear(string year);

        /// <summary>
        /// Get All Discharges by Specialty - Others By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesSpecialtyDbModel> GetEmrDischargesSpecialtyOthersListByYear(string year);

        /// <summary>
        /// Add new Other Discharges by Specialty
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesSpecialtyOthers(DischargesSpecialtyDbModel dbObj);

        /// <summary>
        /// Update Other Discharges by Specialty
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesSpecialtyOthers(DischargesSpecialtyDbModel dbObj);

        /// <summary>
        /// Get Other Discharges by Specialty by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesSpecialtyDbModel GetDischargesSpecialtyOthersById(int id);

        /// <summary>
        /// Get Other Discharges by Specialty by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesSpecialtyDbModel GetDischargesSpecialtyOthersByYear(string year);

        /// <summary>
        /// Get Other Discharges by Specialty by Other Type and Year
        /// </summary>
        /// <param name="otherType"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesSpecialtyDbModel GetDischargesSpecialtyOthersByOtherType(string otherType, string year);
        #endregion

        #region DISCHARGES BY DISEASE (LOCAL DATABASE)

        /// <summary>
        /// Get All Discharges by Morbidity
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesMorbidityDbModel> GetDischargesMorbidityList();

        /// <summary>
        /// Get All Discharges by Morbidity By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesMorbidityDbModel> GetDischargesMorbidityListByYear(string year);

        /// <summary>
        /// Get All Discharges by Morbidity By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesMorbidityDbModel> GetEmrDischargesMorbidityListByYear(string year);
        /// <summary>
        /// Add new Discharges by Morbidity
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesMorbidity(DischargesMorbidityDbModel dbObj);

        /// <summary>
        /// Update Discharges by Morbidity
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesMorbidity(DischargesMorbidityDbModel dbObj);

        /// <summary>
        /// Get Discharges by Morbidity by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesMorbidityDbModel GetDischargesMorbidityId(int id);

        /// <summary>
        /// Get Discharges by Morbidity by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesMorbidityDbModel GetDischargesMorbidityByYear(string year);

        /// <summary>
        /// Get Discharges by Morbidity by ICD Code and Year
        /// </summary>
        /// <param name="icdCode"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesMorbidityDbModel GetDischargesMorbidityByIcdCode(string icdCode, string year);

        #endregion

        #region DISCHARGES NUMBER OF DELIVERIES (LOCAL DATABASE)

        /// <summary>
        /// Get All Discharges by Number of Deliveries/ Births
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesNumberDeliveriesDbModel> GetDischargesDeliveryList();

        /// <summary>
        /// Get All Discharges by Number of Deliveries/ Births By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesNumberDeliveriesDbModel> GetDischargesDeliveryListByYear(string year);

        /// <summary>
        /// Add new Discharges by Number of Deliveries/ Births
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesDelivery(DischargesNumberDeliveriesDbModel dbObj);

        /// <summary>
        /// Update Discharges by Number of Deliveries/ Births
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesDelivery(DischargesNumberDeliveriesDbModel dbObj);

        /// <summary>
        /// Get Discharges by Number of Deliveries/ Births by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesNumberDeliveriesDbModel GetDischargesDeliveryById(int id);

        /// <summary>
        /// Get Discharges by Number of Deliveries/ Births by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesNumberDeliveriesDbModel GetDischargesDeliveryByYear(string year);

        /// <summary>
        /// Get Discharges by Number of Deliveries/ Births by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesNumberDeliveriesDbModel GetEmrDischargesDeliveryByYear(string year);

        #endregion

        #region DISCHARGES DEATHS DUE TO OBSTETRIC CAUSES (LOCAL DATABASE)

        /// <summary>
        /// Get All Discharges by Number of Deaths due to Obstetric Causes
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesOPVDbModel> GetDischargesOPVList();

        /// <summary>
        /// Get All Discharges by Number of Deaths due to Obstetric Causes By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesOPVDbModel> GetDischargesOPVListByYear(string year);

        /// <summary>
        /// Get Discharges by Number of Deaths due to Obstetric Causes by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesOPVDbModel GetDischargesOPVById(int id);

        /// <summary>
        /// Get Discharges by Number of Deaths due to Obstetric Causes by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesOPVDbModel GetDischargesOPVByYear(string year);

        /// <summary>
        /// Get Discharges by Number of Deaths due to Obstetric Causes by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesOPVDbModel GetEmrDischargesOPVByYear(string year);

        /// <summary>
        /// Add new Discharges by Number of Deaths due to Obstetric Causes
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesOPV(DischargesOPVDbModel dbObj);

        /// <summary>
        /// Update new Discharges by Number of Deaths due to Obstetric Causes
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesOPV(DischargesOPVDbModel dbObj);

        #endregion

        #region DISCHARGES BY OPD (LOCAL DATABASE)
        /// <summary>
        /// Get All Discharges by Outpatients
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesOPDDbData> GetDischargesOPDList();

        /// <summary>
        /// Get All Discharges by Outpatients By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesOPDDbData> GetDischargesOPDListByYear(string year);

        /// <summary>
        /// Get All Discharges by Outpatients By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesOPDDbData> GetEmrDischargesOPDListByYear(string year);

        /// <summary>
        /// Get Discharges by Outpatients by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesOPDDbData GetDischargesOPDById(int id);

        /// <summary>
        /// Get Discharges by Outpatients by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesOPDDbData GetDischargesOPDByYear(string year);

        /// <summary>
        /// Get Discharges by Outpatients by ICD Code and Year
        /// </summary>
        /// <param name="icdCode"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesOPDDbData GetDischargesOPDByIcdCode(string icdCode, string year);

        /// <summary>
        /// Add new Discharges by Outpatients
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesOPD(DischargesOPDDbData dbObj);

        /// <summary>
        /// Update new Discharges by Outpatients
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesOPD(DischargesOPDDbData dbObj);
        #endregion

        #region DISCHARGES BY ED VISITS (LOCAL DATABASE)
        /// <summary>
        /// Get All Discharges by Emergency Room
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesERDbModel> GetDischargesERList();

        /// <summary>
        /// Get All Discharges by Emergency Room By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesERDbModel> GetDischargesERListByYear(string year);

        /// <summary>
        /// Get All Discharges by Emergency Room By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesERDbModel> GetEmrDischargesERListByYear(string year);

        /// <summary>
        /// Get Discharges by Emergency Room by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesERDbModel GetDischargesERById(int id);

        /// <summary>
        /// Get Discharges by Emergency Room by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesERDbModel GetDischargesERByYear(string year);

        /// <summary>
        /// Get Discharges by Emergency Room by ICD Code and Year
        /// </summary>
        /// <param name="icdCode"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesERDbModel GetDischargesERByIcdCode(string icdCode, string year);

        /// <summary>
        /// Add new Discharges by Emergency Room
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesER(DischargesERDbModel dbObj);

        /// <summary>
        /// Update new Discharges by Emergency Room
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesER(DischargesERDbModel dbObj);
        #endregion

        #region DISCHARGES BY RESULTS OF TEST (LOCAL DATABASE)
        /// <summary>
        /// Get All Discharges by Results of Testing
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesTestingDbModel> GetDischargesTestingList();

        /// <summary>
        /// Get All Discharges by Results of Testing By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesTestingDbModel> GetDischargesTestingListByYear(string year);

        /// <summary>
        /// Get All Discharges by Results of Testing By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesTestingDbModel> GetEmrDischargesTestingListByYear(string year);

        /// <summary>
        /// Get Discharges by Results of Testing by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesTestingDbModel GetDischargesTestingById(int id);

        /// <summary>
        /// Get Discharges by Results of Testing by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesTestingDbModel GetDischargesTestingByYear(string year);

        /// <summary>
        /// Get Discharges by Results of Testing by Test and Year
        /// </summary>
        /// <param name="testGroup"></param>
        /// <param name="testCode"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesTestingDbModel GetDischargesTestingByTestGroup(string testGroup, string testCode, string year);

        /// <summary>
        /// Add new Discharges by Results of Testing
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesTesting(DischargesTestingDbModel dbObj);

        /// <summary>
        /// Update new Discharges by Results of Testing
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesTesting(DischargesTestingDbModel dbObj);
        #endregion

        #region DISCHARGES EV (LOCAL DATABASE)
        /// <summary>
        /// Get All Discharges EV
        /// </summary>
        /// <returns></returns>
        IEnumerable<DischargesEVDbModel> GetDischargesEVList();

        /// <summary>
        /// Get All Discharges EV By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DischargesEVDbModel> GetDischargesEVListByYear(string year);

        /// <summary>
        /// Get Discharges EV by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        DischargesEVDbModel GetDischargesEVById(int id);

        /// <summary>
        /// Get Discharges EV by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesEVDbModel GetDischargesEVByYear(string year);

        /// <summary>
        /// Get Discharges EV by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        DischargesEVDbModel GetEmrDischargesEVByYear(string year);

        /// <summary>
        /// Add new Discharges EV
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddDischargesEV(DischargesEVDbModel dbObj);

        /// <summary>
        /// Update Discharges EV
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateDischargesEV(DischargesEVDbModel dbObj);
        #endregion

        #region OPERATION: DEATHS BY TIME OF DEATH (LOCAL DATABASE)
        /// <summary>
        /// Get All Operations: Deaths by Time of Death
        /// </summary>
        /// <returns></returns>
        IEnumerable<OperationsDeathsDbModel> GetOperationsDeathsList();

        /// <summary>
        /// Get All Operations: Deaths by Time of Death By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<OperationsDeathsDbModel> GetOperationsDeathsListByYear(string year);

        /// <summary>
        /// Get Operations: Deaths by Time of Death by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        OperationsDeathsDbModel GetOperationsDeathsById(int id);

        /// <summary>
        /// Get Operations: Deaths by Time of Death by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsDeathsDbModel GetOperationsDeathsByYear(string year);

        /// <summary>
        /// Get Operations: Deaths by Time of Death by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsDeathsDbModel GetEmrOperationsDeathsByYear(string year);

        /// <summary>
        /// Add new Operations: Deaths by Time of Death
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddOperationsDeaths(OperationsDeathsDbModel dbObj);

        /// <summary>
        /// Update new Operations: Deaths by Time of Death
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateOperationsDeaths(OperationsDeathsDbModel dbObj);
        #endregion

        #region OPERATION: MORTALITY DEATHS BY DISEASES (LOCAL DATABASE)
        /// <summary>
        /// Get All Operations: Mortality Deaths by Diseases
        /// </summary>
        /// <returns></returns>
        IEnumerable<OperationsMortalityDeathsDbModel> GetOperationsMortalityDeathsList();

        /// <summary>
        /// Get All Operations: Mortality Deaths by Diseases By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<OperationsMortalityDeathsDbModel> GetOperationsMortalityDeathsListByYear(string year);

        /// <summary>
        /// Get All Operations: Mortality Deaths by Diseases By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<OperationsMortalityDeathsDbModel> GetEmrOperationsMortalityDeathsListByYear(string year);

        /// <summary>
        /// Get Operations: Mortality Deaths by Diseases by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        OperationsMortalityDeathsDbModel GetOperationsMortalityDeathsById(int id);

        /// <summary>
        /// Get Operations: Mortality Deaths by Diseases by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsMortalityDeathsDbModel GetOperationsMortalityDeathsByYear(string year);

        /// <summary>
        /// Get Operations: Mortality Deaths by Diseases by ICD Code and Year
        /// </summary>
        /// <param name="icdCode"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsMortalityDeathsDbModel GetOperationsMortalityDeathsByIcdCode(string icdCode, string year);

        /// <summary>
        /// Add new Operations: Mortality Deaths by Diseases
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddOperationsMortalityDeaths(OperationsMortalityDeathsDbModel dbObj);

        /// <summary>
        /// Update new Operations: Mortality Deaths by Diseases
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateOperationsMortalityDeaths(OperationsMortalityDeathsDbModel dbObj);
        #endregion

        #region OPERATION: HEALTH ASSOCIATED INFECTION (LOCAL DATABASE)
        /// <summary>
        /// Get All Operations: Health Associated Infection
        /// </summary>
        /// <returns></returns>
        IEnumerable<OperationsHAIDbModel> GetOperationsHAIList();

        /// <summary>
        /// Get All Operations: Health Associated Infection By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<OperationsHAIDbModel> GetOperationsHAIListByYear(string year);

        /// <summary>
        /// Get Operations: Health Associated Infection by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        OperationsHAIDbModel GetOperationsHAIById(int id);

        /// <summary>
        /// Get Operations: Health Associated Infection by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsHAIDbModel GetOperationsHAIByYear(string year);

        /// <summary>
        /// Get Operations: Health Associated Infection by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsHAIDbModel GetEmrOperationsHAIByYear(string year);

        /// <summary>
        /// Add new Operations: Health Associated Infection
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddOperationsHAI(OperationsHAIDbModel dbObj);

        /// <summary>
        /// Update Operations: Health Associated Infection
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateOperationsHAI(OperationsHAIDbModel dbObj);
        #endregion

        #region OPERATION: MAJOR SURGICAL OPERATION (LOCAL DATABASE)
        /// <summary>
        /// Get All Operations: Major Surgical Operation
        /// </summary>
        /// <returns></returns>
        IEnumerable<OperationsMajorOptDbModel> GetOperationsMajorOptList();

        /// <summary>
        /// Get All Operations: Major Surgical Operation By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<OperationsMajorOptDbModel> GetOperationsMajorOptListByYear(string year);

        /// <summary>
        /// Get All Operations: Major Surgical Operation By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<OperationsMajorOptDbModel> GetEmrOperationsMajorOptListByYear(string year);

        /// <summary>
        /// Get Operations: Major Surgical Operation by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        OperationsMajorOptDbModel GetOperationsMajorOptById(int id);

        /// <summary>
        /// Get Operations: Major Surgical Operation by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsMajorOptDbModel GetOperationsMajorOptByYear(string year);

        /// <summary>
        /// Get Operations: Major Surgical Operation by Operation Code and Year
        /// </summary>
        /// <param name="operationCode"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsMajorOptDbModel GetOperationsMajorOptByOperCode(string operationCode, string year);

        /// <summary>
        /// Add new Operations: Major Surgical Operation
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddOperationsMajorOpt(OperationsMajorOptDbModel dbObj);

        /// <summary>
        /// Update Operations: Major Surgical Operation
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateOperationsMajorOpt(OperationsMajorOptDbModel dbObj);
        #endregion

        #region OPERATION: MINOR SURGICAL OPERATION (LOCAL DATABASE)
        /// <summary>
        /// Get All Operations: Minor Surgical Operation
        /// </summary>
        /// <returns></returns>
        IEnumerable<OperationsMinorOptDbModel> GetOperationsMinorOptList();

        /// <summary>
        /// Get All Operations: Minor Surgical Operation By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<OperationsMinorOptDbModel> GetOperationsMinorOptListByYear(string year);

        /// <summary>
        /// Get All Operations: Minor Surgical Operation By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<OperationsMinorOptDbModel> GetEmrOperationsMinorOptListByYear(string year);

        /// <summary>
        /// Get Operations: Minor Surgical Operation by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        OperationsMinorOptDbModel GetOperationsMinorOptById(int id);

        /// <summary>
        /// Get Operations: Minor Surgical Operation by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsMinorOptDbModel GetOperationsMinorOptByYear(string year);

        /// <summary>
        /// Get Operations: Minor Surgical Operation by Operation Code and Year
        /// </summary>
        /// <param name="operationCode"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        OperationsMinorOptDbModel GetOperationsMinorOptByOperCode(string operationCode, string year);

        /// <summary>
        /// Add new Operations: Minor Surgical Operation
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddOperationsMinorOpt(OperationsMinorOptDbModel dbObj);

        /// <summary>
        /// Update new Operations: Minor Surgical Operation
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateOperationsMinorOpt(OperationsMinorOptDbModel dbObj);
        #endregion

        #region MANPOWER (LOCAL DATABASE)
        /// <summary>
        /// Get All Manpower: Staffing Pattern
        /// </summary>
        /// <returns></returns>
        IEnumerable<StaffingPatternDbModel> GetStaffingPatternList();

        /// <summary>
        /// Get All Manpower: Staffing Pattern By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<StaffingPatternDbModel> GetStaffingPatternListByYear(string year);

        /// <summary>
        /// Get All Manpower: Staffing Pattern By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<StaffingPatternDbModel> GetEmrStaffingPatternListByYear(string year);

        /// <summary>
        /// Get Manpower: Staffing Pattern by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        StaffingPatternDbModel GetStaffingPatternById(int id);

        /// <summary>
        /// Get Manpower: Staffing Pattern by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        StaffingPatternDbModel GetStaffingPatternByYear(string year);

        /// <summary>
        /// Get Manpower: Staffing Pattern by Profession and Year
        /// </summary>
        /// <param name="profession"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        StaffingPatternDbModel GetStaffingPatternByProfession(string profession, string year);

        /// <summary>
        /// Add new Manpower: Staffing Pattern
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddStaffingPattern(StaffingPatternDbModel dbObj);

        /// <summary>
        /// Update Manpower: Staffing Pattern
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateStaffingPattern(StaffingPatternDbModel dbObj);

        /// <summary>
        /// Get All Manpower: Staffing Pattern - Others
        /// </summary>
        /// <returns></returns>
        IEnumerable<StaffingPatternOthersDbModel> GetStaffingPatternOthersList();

        /// <summary>
        /// Get All Manpower: Staffing Pattern - Others By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<StaffingPatternOthersDbModel> GetStaffingPatternOthersListByYear(string year);

        /// <summary>
        /// Get All Manpower: Staffing Pattern - Others By Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<StaffingPatternOthersDbModel> GetEmrStaffingPatternOthersListByYear(string year);

        /// <summary>
        /// Get Manpower: Staffing Pattern - Others by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        StaffingPatternOthersDbModel GetStaffingPatternOthersById(int id);

        /// <summary>
        /// Get Manpower: Staffing Pattern - Others by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        StaffingPatternOthersDbModel GetStaffingPatternOthersByYear(string year);

        /// <summary>
        /// Get Manpower: Staffing Pattern - Others by Parent, Position and Year
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="position"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        StaffingPatternOthersDbModel GetStaffingPatternOthersByParentPosition(string parent, string position, string year);

        /// <summary>
        /// Add new Manpower: Staffing Pattern - Others
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddStaffingPatternOthers(StaffingPatternOthersDbModel dbObj);

        /// <summary>
        /// Update Manpower: Staffing Pattern - Others
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateStaffingPatternOthers(StaffingPatternOthersDbModel dbObj);
        #endregion

        #region EXPENSES (LOCAL DATABASE)

        /// <summary>
        /// Get All Expenses
        /// </summary>
        /// <returns></returns>
        IEnumerable<ExpensesDbModel> GetExpensesList();

        /// <summary>
        /// Get All Expenses By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<ExpensesDbModel> GetExpensesListByYear(string year);

        /// <summary>
        /// Get Expenses by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        ExpensesDbModel GetExpensesById(int id);

        /// <summary>
        /// Get Expenses by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        ExpensesDbModel GetExpensesByYear(string year);

        /// <summary>
        /// Get Expenses by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        ExpensesDbModel GetEmrExpensesByYear(string year);

        /// <summary>
        /// Add new Expenses
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddExpenses(ExpensesDbModel dbObj);

        /// <summary>
        /// Update Expenses
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateExpenses(ExpensesDbModel dbObj);

        #endregion

        #region REVENUES (LOCAL DATABASE)

        /// <summary>
        /// Get All Revenues
        /// </summary>
        /// <returns></returns>
        IEnumerable<RevenuesDbModel> GetRevenuesList();

        /// <summary>
        /// Get All Revenues By Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<RevenuesDbModel> GetRevenuesListByYear(string year);

        /// <summary>
        /// Get Revenues by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        RevenuesDbModel GetRevenuesById(int id);

        /// <summary>
        /// Get Revenues by Year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        RevenuesDbModel GetRevenuesByYear(string year);

        /// <summary>
        /// Get Revenues by Year: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        RevenuesDbModel GetEmrRevenuesByYear(string year);

        /// <summary>
        /// Add new Revenues
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddRevenues(RevenuesDbModel dbObj);

        /// <summary>
        /// Update Revenues
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int UpdateRevenues(RevenuesDbModel dbObj);
        #endregion

        #region SUBMITTED REPORTS (LOCAL DATABASE)

        /// <summary>
        /// Add new Submitted Reports
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        int AddSubmittedReports(SubmittedReportDbModel dbObj);
        #endregion

        /* END Local Database Queries */



        /* SEARCH RESULTS */

        #region SUMMARY OF PATIENTS (SEARCH RESULTS)

        /// <summary>
        /// Get Submitted Reports by Year: Search Results
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        IEnumerable<DohReportsDbModel> GetDohReportsListByYear(string year);

        /// <summary>
        /// Get Submitted Report by Year: Search Results
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        SubmittedReportDbModel GetSubmittedReportByYear(string year);
        #endregion


        #region SYSTEM SETTINGS

        /// <summary>
        /// Get Default System Settings
        /// </summary>
        /// <returns></returns>
        SystemSettingsDbModel GetSystemSettings();

        /// <summary>
        /// Add or update System Settings
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="systemSettingsData"></param>
        /// <returns></returns>
        bool SaveSystemSettings(bool isNew, SystemSettingsDbModel systemSettingsData);

        #endregion


        /*END Search Results Queries */
    }
}
