/*
 * Shared literal; FilterInfo.Description stores NONEDATA as an empty description.
 */
namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common
{
    public class CommonConst
    {
        public const string NONEDATA = "(NONE)";
    }
}
