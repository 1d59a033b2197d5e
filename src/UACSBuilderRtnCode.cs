/*
 * Success is 0, the specific errors are 1 to 6, and 100 is the catch-all. ReadAssignmentXML maps
 * loader exceptions onto these values.
 */
namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider
{
    public enum UACSBuilderRtnCode
    {
        Success = 0,
        ERROR_CannotFindFile = 1,
        ERROR_NoPermission = 2,
        ERROR_BadFormat = 3,
        ERROR_UserInfoNotFound = 4,
        ERROR_TargetIsNotFound = 5,
        ERROR_DirectoryNotFound = 6,
        ERROR_Unexpected = 100
    }
}
