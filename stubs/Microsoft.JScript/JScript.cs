// Stand-in for Microsoft.JScript (the JScript .NET engine, which Mono lacks): only the members that
// Belsadex.Tssb calls (VsaEngine.CreateEngine, Eval.JScriptEvaluate), written from those callers. The
// script is really evaluated by the Jint interpreter; an engine keeps its globals between evaluations.
namespace Microsoft.JScript.Vsa
{
	public class VsaEngine
	{
		internal readonly Jint.Engine Engine = new Jint.Engine();

		public static VsaEngine CreateEngine()
		{
			return new VsaEngine();
		}
	}
}

namespace Microsoft.JScript
{
	using Microsoft.JScript.Vsa;

	public class Eval
	{
		//The value of the script's last statement as a .NET object: a number is a double, as in JScript
		public static object JScriptEvaluate(object source, VsaEngine engine)
		{
			return engine.Engine.Evaluate(System.Convert.ToString(source)).ToObject();
		}
	}
}
