namespace Belsadex.Service {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BELSADEXService")]
    public class RegisterAgentEnterprise : object {
        
        private string bsyField;
        
        private string bsyMobileField;
        
        private string bsyPasswordField;
        
        private string bsyTelField;
        
        private string bsyUserNameField;
        
        private string caPasswordField;
        
        private string chinaPortCaPasswordField;
        
        private string chinaPortPasswordField;
        
        private string chinaPortUserNameField;
        
        private string cpcodeField;
        
        private int feeIDField;
        
        private bool feeIDFieldSpecified;
        
        private string frField;
        
        private string frMobileField;
        
        private int jfModeField;
        
        private bool jfModeFieldSpecified;
        
        private string memoField;
        
        private string portNumberField;
        
        private QylxEnum qylxField;
        
        private bool qylxFieldSpecified;
        
        private int userIDField;
        
        private bool userIDFieldSpecified;
        
        private string ysPasswordField;
        
        private string ysUserNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string Bsy {
            get {
                return this.bsyField;
            }
            set {
                this.bsyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string BsyMobile {
            get {
                return this.bsyMobileField;
            }
            set {
                this.bsyMobileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string BsyPassword {
            get {
                return this.bsyPasswordField;
            }
            set {
                this.bsyPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string BsyTel {
            get {
                return this.bsyTelField;
            }
            set {
                this.bsyTelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string BsyUserName {
            get {
                return this.bsyUserNameField;
            }
            set {
                this.bsyUserNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string CaPassword {
            get {
                return this.caPasswordField;
            }
            set {
                this.caPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string ChinaPortCaPassword {
            get {
                return this.chinaPortCaPasswordField;
            }
            set {
                this.chinaPortCaPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string ChinaPortPassword {
            get {
                return this.chinaPortPasswordField;
            }
            set {
                this.chinaPortPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string ChinaPortUserName {
            get {
                return this.chinaPortUserNameField;
            }
            set {
                this.chinaPortUserNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string Cpcode {
            get {
                return this.cpcodeField;
            }
            set {
                this.cpcodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int FeeID {
            get {
                return this.feeIDField;
            }
            set {
                this.feeIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeeIDSpecified {
            get {
                return this.feeIDFieldSpecified;
            }
            set {
                this.feeIDFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public string Fr {
            get {
                return this.frField;
            }
            set {
                this.frField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public string FrMobile {
            get {
                return this.frMobileField;
            }
            set {
                this.frMobileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public int JfMode {
            get {
                return this.jfModeField;
            }
            set {
                this.jfModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JfModeSpecified {
            get {
                return this.jfModeFieldSpecified;
            }
            set {
                this.jfModeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public string Memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public string PortNumber {
            get {
                return this.portNumberField;
            }
            set {
                this.portNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public QylxEnum Qylx {
            get {
                return this.qylxField;
            }
            set {
                this.qylxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QylxSpecified {
            get {
                return this.qylxFieldSpecified;
            }
            set {
                this.qylxFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public int UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserIDSpecified {
            get {
                return this.userIDFieldSpecified;
            }
            set {
                this.userIDFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public string YsPassword {
            get {
                return this.ysPasswordField;
            }
            set {
                this.ysPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public string YsUserName {
            get {
                return this.ysUserNameField;
            }
            set {
                this.ysUserNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BELSADEXService")]
    public class WssbResult : object {
        
        private bool isErrorField;
        
        private bool isErrorFieldSpecified;
        
        private string messageField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool IsError {
            get {
                return this.isErrorField;
            }
            set {
                this.isErrorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsErrorSpecified {
            get {
                return this.isErrorFieldSpecified;
            }
            set {
                this.isErrorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
}
