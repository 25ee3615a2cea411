// Part of the stand-in for the vendor's web service: the contract it hosts. It is Belsadex.Service.IService
// (012) cut down to the operations the suite calls: an interface made at start-up that copies each called
// operation from IService with its attributes (name, namespace, actions, serializer format, message classes),
// and a class whose every method hands its arguments to Service.Dispatch.
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace BelsadexServiceStandIn
{
    public static class Contract
    {
        /// <summary>
        /// The operations of IService that 015 Belsadex.Common, 016 TaxAssistant and 008 InvoiceAssistant.Common call.
        /// </summary>
        public static readonly string[] Operations = (
            "AddDlCpcode AddDlUser AddFphd BdDzxx ChangeDlUserPassword ChangePassword DelAccountFee DelAgentFee DelBgd " +
            "DelCA DelCkfp DelCkfpFlag DelCksh DelCloudDocument DelCmcodeMatch DelDlCpcode DelDlUser DelDocument " +
            "DelDocumentMatch DelDzbaFlag DelDzfpLog DelDzxx DelFee DelFkxxFile DelInvoiceTitle DelSalesMan DelTssb " +
            "DelTssbFlag DelTssbFlag_sc DelTssb_sc DelYsb DelZssb DelZssbCA DelZyfp DelZyfpCA DownloadCAFile " +
            "DownloadCloudDocument DownloadDBData DownloadDocumentFile DownloadFile DownloadYdFile DownloadYsbFile " +
            "ExecuteCommand FshydCl GetAccessToken GetAccountFeeYe GetAccountYSHZ GetAccountYSMX GetAisinoAccessToken " +
            "GetAllAccountFee GetAllAgentFee GetAllBgd GetAllBgdList GetAllBgdTz GetAllBgd_csxt GetAllBgd_shxt GetAllBgdba " +
            "GetAllBgdjk GetAllBi GetAllCA GetAllCkfp GetAllCkfpClient GetAllCksh GetAllCloudDocument GetAllCmcode " +
            "GetAllCmcodeMatch GetAllCpcode_zj_tsgz GetAllCustomReport GetAllDlCpcode GetAllDlUser GetAllDocument " +
            "GetAllDocumentMatch GetAllDzba GetAllDzfpLog GetAllDzxxList GetAllFee GetAllFphd GetAllHis_inv_correct " +
            "GetAllHistory_hg GetAllHistory_wg GetAllHistory_zjdlzm GetAllHl GetAllHxdjk GetAllInvoiceTitle GetAllSalesMan " +
            "GetAllSbData_SC GetAllSbData_WM GetAllShData_SC GetAllSwCmcode GetAllSwjg GetAllTkmx GetAllTsmx GetAllTssb " +
            "GetAllTssb_sc GetAllTz_SC GetAllTz_WM GetAllUser GetAllYsb GetAllZssb GetAllZyfp GetAllZyfpCA GetAllZyfp_dzdz " +
            "GetAllZyfp_fwsk GetAllZyfp_shxt GetBgdCmcode GetBgdCmcodeList GetBgdHgdjc_no GetBgdMX GetBgdProperty " +
            "GetCACookieHeader GetCkfp GetCkfpData GetCkfp_Cksh_sc_cd GetCkfp_sc_cd GetCmYwlxcode GetConfiguration " +
            "GetCpinfo GetCustomReportConfiguration GetCustomReportData GetDocumentMatch GetDzba GetFee GetFeeFormula " +
            "GetHt_no GetHxdState GetHxd_no GetServerDateTime GetServerRandom GetTaskPlan GetTsjhb_cd GetTsjhb_cd_TSCD " +
            "GetTssb GetTssbCookieHeader GetTssb_cd GetTssb_sc GetTssb_sc_cd GetTzd GetYsbShyd GetZssbShyd GetZyfpData " +
            "Gethl Login MakeReport MatchSwCmcode ResetYsb SaveAccountFee SaveAgentFee SaveBgd SaveBgdProperty " +
            "SaveBgdTzFlag SaveBi SaveCA SaveCACookieHeader SaveCkfpFlag SaveCksh SaveCmcodeMatch SaveCmcode_kz " +
            "SaveConfiguration SaveCpinfo SaveDocument SaveDocumentMatchStatus SaveDzbaFlag SaveDzfpLog SaveDzxx " +
            "SaveErrorMessage SaveFee SaveFkxx SaveInvoiceTitle SaveSalesMan SaveTaskPlan SaveTssbCookieHeader " +
            "SaveTssbFlag SaveTssbFlag_sc SaveYsb SaveZssb SaveZssbCA SaveZyfp SaveZyfpCAStatus SaveZyfpData " +
            "UpdateAllCpcodeBi UpdateBgd UpdateDlCpcode UpdateDlUser UpdateDzfpLog UploadBgdTz UploadCAFile " +
            "UploadCloudDocument UploadDBData UploadDocumentFile UploadYsbFile VerifyAccessToken VerifyDataTraffic " +
            "VerifySignature WxApp_GetDocumentMatch WxApp_GetScanCode " +
            "SaveCasb " +
            "GetAllBgdCloudDocument").Split(' ');

        /// <summary>
        /// The contract interface (named IService, as 012's) and the service class that implements it.
        /// </summary>
        public static readonly Type Interface, Implementation;

        static Contract()
        {
            Type source = typeof(Belsadex.Service.IService);
            ModuleBuilder module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("BelsadexServiceStandIn.Contract"), AssemblyBuilderAccess.Run).DefineDynamicModule("Contract");
            TypeBuilder contract = module.DefineType("BelsadexServiceStandIn.IService", TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract);
            foreach (CustomAttributeData a in source.GetCustomAttributesData()) contract.SetCustomAttribute(Copy(a));
            TypeBuilder service = module.DefineType("BelsadexServiceStandIn.StandInService", TypeAttributes.Public | TypeAttributes.Class, typeof(object), new Type[] { contract });
            service.DefineDefaultConstructor(MethodAttributes.Public);
            MethodInfo dispatch = typeof(Service).GetMethod("Dispatch");
            foreach (string name in Operations)
            {
                MethodInfo m = source.GetMethod(name);
                ParameterInfo[] ps = m.GetParameters();
                Type[] types = ps.Select(p => p.ParameterType).ToArray();
                MethodBuilder declared = contract.DefineMethod(name, MethodAttributes.Public | MethodAttributes.Abstract | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, m.ReturnType, types);
                foreach (CustomAttributeData a in m.GetCustomAttributesData()) declared.SetCustomAttribute(Copy(a));
                MethodBuilder body = service.DefineMethod(name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot, m.ReturnType, types);
                for (int i = 0; i < ps.Length; i++)
                {
                    declared.DefineParameter(i + 1, ParameterAttributes.None, ps[i].Name);
                    body.DefineParameter(i + 1, ParameterAttributes.None, ps[i].Name);
                }
                // return (T)Service.Dispatch("name", new object[] { arg1, ... });
                ILGenerator il = body.GetILGenerator();
                il.Emit(OpCodes.Ldstr, name);
                il.Emit(OpCodes.Ldc_I4, ps.Length);
                il.Emit(OpCodes.Newarr, typeof(object));
                for (int i = 0; i < ps.Length; i++)
                {
                    il.Emit(OpCodes.Dup);
                    il.Emit(OpCodes.Ldc_I4, i);
                    il.Emit(OpCodes.Ldarg, i + 1);
                    if (types[i].IsValueType) il.Emit(OpCodes.Box, types[i]);
                    il.Emit(OpCodes.Stelem_Ref);
                }
                il.Emit(OpCodes.Call, dispatch);
                if (m.ReturnType == typeof(void)) il.Emit(OpCodes.Pop);
                else il.Emit(m.ReturnType.IsValueType ? OpCodes.Unbox_Any : OpCodes.Castclass, m.ReturnType);
                il.Emit(OpCodes.Ret);
                service.DefineMethodOverride(body, declared);
            }
            Interface = contract.CreateType();
            Implementation = service.CreateType();
        }

        private static CustomAttributeBuilder Copy(CustomAttributeData a)
        {
            Func<CustomAttributeTypedArgument, object> value = v => v.ArgumentType.IsEnum ? Enum.ToObject(v.ArgumentType, v.Value) : v.Value;
            CustomAttributeNamedArgument[] properties = a.NamedArguments.Where(n => !n.IsField).ToArray(), fields = a.NamedArguments.Where(n => n.IsField).ToArray();
            return new CustomAttributeBuilder(a.Constructor, a.ConstructorArguments.Select(value).ToArray(),
                properties.Select(n => (PropertyInfo)n.MemberInfo).ToArray(), properties.Select(n => value(n.TypedValue)).ToArray(),
                fields.Select(n => (FieldInfo)n.MemberInfo).ToArray(), fields.Select(n => value(n.TypedValue)).ToArray());
        }
    }
}
