namespace Welbetor.IA.iPCS.CENTUMVP.UACS.Common
{
    /// <summary>
    /// 製品情報を提供するインターフェイス
    /// </summary>
    public interface IProductInformationProvider
    {
        /// <summary>
        /// 製品のインストール先トップフォルダ
        /// </summary>
        string ProductInstallTopFolder { get; }

        /// <summary>
        /// UACS向けにダウンロードしたファイルの配置フォルダ
        /// </summary>
        string DownloadedFileDeploymentFolderForUACS { get; }
    }
}
