namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common
{
    /// <summary>
    /// エンジニアリングデータ全体に対する情報を取得するインターフェイスです
    /// 例） 生成日時など
    /// </summary>
    public interface IEngCommonInfoAccessor
    {
        /// <summary>
        /// Engineeringデータ生成日時を取得します。
        /// </summary>
        /// <param name="generationTime">生成日時</param>
        /// <returns>Success=取得成功、Failed時は理由次第でErrorCode</returns>
        UACSBuilderRtnCode GetGenerationTime(out uint generationTime);
    }
}
