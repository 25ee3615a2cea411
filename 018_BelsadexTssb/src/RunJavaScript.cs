using System;
using Microsoft.JScript;
using Microsoft.JScript.Vsa;

namespace Belsadex.Common
{
    /// <summary>
    /// 运行网站下发的JavaScript脚本
    /// </summary>
    public class RunJavaScript
    {
        /// <summary>
        /// 先载入脚本(函数定义)，再在同一引擎中计算表达式，返回其字符串值
        /// </summary>
        /// <param name="script">脚本</param>
        /// <param name="expression">调用表达式，如 getUuid()</param>
        public static string JavaScriptEval(string script, string expression)
        {
            VsaEngine engine = VsaEngine.CreateEngine();
            Eval.JScriptEvaluate(script, engine);
            return System.Convert.ToString(Eval.JScriptEvaluate(expression, engine));
        }
    }
}
