namespace Belsadex.Tssb
{
    /// <summary>
    /// Each call takes the browser instance as sender, so one implementation can serve several
    /// embedded browsers.
    /// </summary>
    public interface ITssbWebBrowser
    {
        /// <summary>
        /// 执行脚本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="script"></param>
        void ExecuteScript(object sender, string script);
        /// <summary>
        /// 执行脚本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="script"></param>
        /// <returns></returns>
        object EvaluateScript(object sender, string script);
        /// <summary>
        /// 是否正在加载网页
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        bool IsLoading(object sender);
    }
}
