#pragma warning disable 1591

namespace Norrevik.DocumentDeployer.Core.Norrevik.Dbxl2 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class DocumentTypeSummaryInfo {
        
        private string nameField;
        
        private int documentCountField;
        
        private int maxDocumentCountField;
        
        private int maxDocumentTypeCountField;
        
        private string linkField;

        private System.DateTime templateModifiedDateField;
        
        private string templateFormVersionField;
        
        private string lastModifiedByField;
        
        private string solutionGroupField;
        
        private string descriptionField;
        
        private bool historyFlgField;
        
        private NamespaceInfo[] namespacesField;
        
        private DocumentIndexInfo[] indexesField;
        
        private DocumentTypePropertyInfo[] propertiesField;
        
        private int idField;
        
        private System.Nullable<int> iconIdField;

        private string friendlyNameField;
        
        private System.Nullable<int> domainIdField;

        private bool isSystemDocumentTypeField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public int DocumentCount {
            get {
                return this.documentCountField;
            }
            set {
                this.documentCountField = value;
            }
        }
        
        public int MaxDocumentCount {
            get {
                return this.maxDocumentCountField;
            }
            set {
                this.maxDocumentCountField = value;
            }
        }
        
        public int MaxDocumentTypeCount {
            get {
                return this.maxDocumentTypeCountField;
            }
            set {
                this.maxDocumentTypeCountField = value;
            }
        }
        
        public string Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        public System.DateTime TemplateModifiedDate {
            get {
                return this.templateModifiedDateField;
            }
            set {
                this.templateModifiedDateField = value;
            }
        }
        
        public string TemplateFormVersion {
            get {
                return this.templateFormVersionField;
            }
            set {
                this.templateFormVersionField = value;
            }
        }
        
        public string LastModifiedBy {
            get {
                return this.lastModifiedByField;
            }
            set {
                this.lastModifiedByField = value;
            }
        }
        
        public string SolutionGroup {
            get {
                return this.solutionGroupField;
            }
            set {
                this.solutionGroupField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public bool HistoryFlg {
            get {
                return this.historyFlgField;
            }
            set {
                this.historyFlgField = value;
            }
        }
        
        public NamespaceInfo[] Namespaces {
            get {
                return this.namespacesField;
            }
            set {
                this.namespacesField = value;
            }
        }
        
        public DocumentIndexInfo[] Indexes {
            get {
                return this.indexesField;
            }
            set {
                this.indexesField = value;
            }
        }
        
        public DocumentTypePropertyInfo[] Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IconId {
            get {
                return this.iconIdField;
            }
            set {
                this.iconIdField = value;
            }
        }

        public string FriendlyName {
            get {
                return this.friendlyNameField;
            }
            set {
                this.friendlyNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> DomainId
        {
            get
            {
                return this.domainIdField;
            }
            set
            {
                this.domainIdField = value;
            }
        }

        public bool IsSystemDocumentType {
            get {
                return this.isSystemDocumentTypeField;
            }
            set {
                this.isSystemDocumentTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class NamespaceInfo {
        
        private int namespaceIDField;
        
        private string uriField;
        
        private string prefixField;
        
        public int NamespaceID {
            get {
                return this.namespaceIDField;
            }
            set {
                this.namespaceIDField = value;
            }
        }
        
        public string Uri {
            get {
                return this.uriField;
            }
            set {
                this.uriField = value;
            }
        }
        
        public string Prefix {
            get {
                return this.prefixField;
            }
            set {
                this.prefixField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class DocumentIndexInfo {
        
        private int indexIDField;
        
        private string nameField;
        
        private string xPathField;
        
        public int IndexID {
            get {
                return this.indexIDField;
            }
            set {
                this.indexIDField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string XPath {
            get {
                return this.xPathField;
            }
            set {
                this.xPathField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class DocumentTypePropertyInfo {
        
        private int propertyIDField;
        
        private string nameField;
        
        private string columnNameField;
        
        private string xPathField;
        
        private ColumnType columnTypeField;

        private string aggregationField;
        
        public int PropertyID {
            get {
                return this.propertyIDField;
            }
            set {
                this.propertyIDField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string ColumnName {
            get {
                return this.columnNameField;
            }
            set {
                this.columnNameField = value;
            }
        }
        
        public string XPath {
            get {
                return this.xPathField;
            }
            set {
                this.xPathField = value;
            }
        }

        public ColumnType ColumnType {
            get {
                return this.columnTypeField;
            }
            set {
                this.columnTypeField = value;
            }
        }
        
        public string Aggregation {
            get {
                return this.aggregationField;
            }
            set {
                this.aggregationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class ListOptions {
        
        private bool verifyFormLibraryUrlField;
        
        private bool ensureFormLibraryField;
        
        private bool enableForIPFSField;
        
        private bool enableDeletePropagationField;

        private bool isContentTypeField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool VerifyFormLibraryUrl {
            get {
                return this.verifyFormLibraryUrlField;
            }
            set {
                this.verifyFormLibraryUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnsureFormLibrary {
            get {
                return this.ensureFormLibraryField;
            }
            set {
                this.ensureFormLibraryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableForIPFS {
            get {
                return this.enableForIPFSField;
            }
            set {
                this.enableForIPFSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableDeletePropagation {
            get {
                return this.enableDeletePropagationField;
            }
            set {
                this.enableDeletePropagationField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsContentType {
            get
            {
                return this.isContentTypeField;
            }
            set
            {
                this.isContentTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class SharePointListMapConditionInfo {
        
        private string expressionField;
        
        public string Expression {
            get {
                return this.expressionField;
            }
            set {
                this.expressionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class SharePointListMapInfo {
        
        private string idField;
        
        private int sequenceNumberField;
        
        private string sharePointListUrlField;
        
        private int methodField;
        
        private int timeframeField;
        
        private int authTypeField;
        
        private string sSOAppNameField;
        
        private int conjunctionField;
        
        private SharePointListMapConditionInfo[] conditionsField;
        
        private ListOptions optionsField;

        private string contentTypeUrlField;

        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int SequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
        
        public string SharePointListUrl {
            get {
                return this.sharePointListUrlField;
            }
            set {
                this.sharePointListUrlField = value;
            }
        }
        
        public int Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
        
        public int Timeframe {
            get {
                return this.timeframeField;
            }
            set {
                this.timeframeField = value;
            }
        }
        
        public int AuthType {
            get {
                return this.authTypeField;
            }
            set {
                this.authTypeField = value;
            }
        }
        
        public string SSOAppName {
            get {
                return this.sSOAppNameField;
            }
            set {
                this.sSOAppNameField = value;
            }
        }
        
        public int Conjunction {
            get {
                return this.conjunctionField;
            }
            set {
                this.conjunctionField = value;
            }
        }
        
        public SharePointListMapConditionInfo[] Conditions {
            get {
                return this.conditionsField;
            }
            set {
                this.conditionsField = value;
            }
        }
        
        public ListOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }

        public string ContentTypeUrl {
            get {
                return contentTypeUrlField;
            }
            set {
                contentTypeUrlField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class DocumentTypePermissionInfo {
        
        private string nameField;
        
        private string membershipXPathField;
        
        private string roleNameField;
        
        private bool canReadField;
        
        private bool canWriteField;
        
        private bool canLockForReadField;
        
        private bool canLockForWriteField;
        
        private bool canAdministerField;
        
        private bool canAddField;
        
        private bool canDeleteField;
        
        private System.Nullable<PermissionLevels> permissionLevelField;

        private bool canBrowseField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string MembershipXPath {
            get {
                return this.membershipXPathField;
            }
            set {
                this.membershipXPathField = value;
            }
        }
        
        public string RoleName {
            get {
                return this.roleNameField;
            }
            set {
                this.roleNameField = value;
            }
        }
        
        public bool CanRead {
            get {
                return this.canReadField;
            }
            set {
                this.canReadField = value;
            }
        }
        
        public bool CanWrite {
            get {
                return this.canWriteField;
            }
            set {
                this.canWriteField = value;
            }
        }
        
        public bool CanLockForRead {
            get {
                return this.canLockForReadField;
            }
            set {
                this.canLockForReadField = value;
            }
        }
        
        public bool CanLockForWrite {
            get {
                return this.canLockForWriteField;
            }
            set {
                this.canLockForWriteField = value;
            }
        }
        
        public bool CanAdminister {
            get {
                return this.canAdministerField;
            }
            set {
                this.canAdministerField = value;
            }
        }
        
        public bool CanAdd {
            get {
                return this.canAddField;
            }
            set {
                this.canAddField = value;
            }
        }
        
        public bool CanDelete {
            get {
                return this.canDeleteField;
            }
            set {
                this.canDeleteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<PermissionLevels> PermissionLevel {
            get {
                return this.permissionLevelField;
            }
            set {
                this.permissionLevelField = value;
            }
        }
        
        public bool CanBrowse {
            get {
                return this.canBrowseField;
            }
            set {
                this.canBrowseField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class ForeignKeyInfo {
        
        private int keyIDField;
        
        private string objectNameField;
        
        private ForeignKeyType keyTypeField;

        private string foreignObjectNameField;
        
        public int KeyID {
            get {
                return this.keyIDField;
            }
            set {
                this.keyIDField = value;
            }
        }
        
        public string ObjectName {
            get {
                return this.objectNameField;
            }
            set {
                this.objectNameField = value;
            }
        }
        
        public ForeignKeyType KeyType {
            get {
                return this.keyTypeField;
            }
            set {
                this.keyTypeField = value;
            }
        }

        public string ForeignObjectName {
            get {
                return this.foreignObjectNameField;
            }
            set {
                this.foreignObjectNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class NodeMapInfo {
        
        private bool isKeyField;
        
        private int nodeMapIDField;
        
        private string nodePathField;
        
        private NodeMapType typeField;
        
        private string valueTypeField;
        
        private string objectNameField;
        
        private bool promotedField;
        
        private ColumnType columnTypeField;

        private NodeMapInfo[] nodesField;
        
        private ForeignKeyInfo[] foreignKeysField;
        
        public bool IsKey {
            get {
                return this.isKeyField;
            }
            set {
                this.isKeyField = value;
            }
        }
        
        public int NodeMapID {
            get {
                return this.nodeMapIDField;
            }
            set {
                this.nodeMapIDField = value;
            }
        }
        
        public string NodePath {
            get {
                return this.nodePathField;
            }
            set {
                this.nodePathField = value;
            }
        }
        
        public NodeMapType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string ValueType {
            get {
                return this.valueTypeField;
            }
            set {
                this.valueTypeField = value;
            }
        }
        
        public string ObjectName {
            get {
                return this.objectNameField;
            }
            set {
                this.objectNameField = value;
            }
        }
        
        public bool Promoted {
            get {
                return this.promotedField;
            }
            set {
                this.promotedField = value;
            }
        }
        
        public ColumnType ColumnType {
            get {
                return this.columnTypeField;
            }
            set {
                this.columnTypeField = value;
            }
        }
        
        public NodeMapInfo[] Nodes {
            get {
                return this.nodesField;
            }
            set {
                this.nodesField = value;
            }
        }
        
        public ForeignKeyInfo[] ForeignKeys {
            get {
                return this.foreignKeysField;
            }
            set {
                this.foreignKeysField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norrevik.com/webservices/")]
    public partial class DocumentTypeInfo {
        
        private string nameField;
        
        private bool historyFlgField;
        
        private string refIdFormatField;
        
        private int baseRefNoField;
        
        private string refIdXpathField;
        
        private string dataSourceField;
        
        private NodeMapInfo[] nodesField;
        
        private NamespaceInfo[] namespacesField;
        
        private DocumentIndexInfo[] indexesField;
        
        private DocumentTypePropertyInfo[] propertiesField;
        
        private DocumentTypePermissionInfo[] permissionsField;
        
        private bool checkAccessPermissionsField;
        
        private bool failInsertOnShredErrorField;
        
        private bool failInsertOnPromotedPropertyErrorField;
        
        private byte[] templateField;
        
        private bool isSignedTemplateField;
        
        private string accountField;

        private string solutionGroupField;
        
        private string descriptionField;
        
        private string piField;
        
        private SharePointListMapInfo[] sharePointListsField;
        
        private System.Nullable<int> idField;

        private string friendlyNameField;
        
        private System.Nullable<int> domainIdField;
        
        private System.Nullable<int> iconIdField;
        
        private bool disableHrefInjectField;

        private bool isSystemDocumentTypeField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public bool HistoryFlg {
            get {
                return this.historyFlgField;
            }
            set {
                this.historyFlgField = value;
            }
        }
        
        public string RefIdFormat {
            get {
                return this.refIdFormatField;
            }
            set {
                this.refIdFormatField = value;
            }
        }
        
        public int BaseRefNo {
            get {
                return this.baseRefNoField;
            }
            set {
                this.baseRefNoField = value;
            }
        }
        
        public string RefIdXpath {
            get {
                return this.refIdXpathField;
            }
            set {
                this.refIdXpathField = value;
            }
        }
        
        public string DataSource {
            get {
                return this.dataSourceField;
            }
            set {
                this.dataSourceField = value;
            }
        }
        
        public NodeMapInfo[] Nodes {
            get {
                return this.nodesField;
            }
            set {
                this.nodesField = value;
            }
        }
        
        public NamespaceInfo[] Namespaces {
            get {
                return this.namespacesField;
            }
            set {
                this.namespacesField = value;
            }
        }
        
        public DocumentIndexInfo[] Indexes {
            get {
                return this.indexesField;
            }
            set {
                this.indexesField = value;
            }
        }
        
        public DocumentTypePropertyInfo[] Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        public DocumentTypePermissionInfo[] Permissions {
            get {
                return this.permissionsField;
            }
            set {
                this.permissionsField = value;
            }
        }
        
        public bool CheckAccessPermissions {
            get {
                return this.checkAccessPermissionsField;
            }
            set {
                this.checkAccessPermissionsField = value;
            }
        }
        
        public bool FailInsertOnShredError {
            get {
                return this.failInsertOnShredErrorField;
            }
            set {
                this.failInsertOnShredErrorField = value;
            }
        }
        
        public bool FailInsertOnPromotedPropertyError {
            get {
                return this.failInsertOnPromotedPropertyErrorField;
            }
            set {
                this.failInsertOnPromotedPropertyErrorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
        
        public bool IsSignedTemplate {
            get {
                return this.isSignedTemplateField;
            }
            set {
                this.isSignedTemplateField = value;
            }
        }
        
        public string Account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }

        public string SolutionGroup {
            get {
                return this.solutionGroupField;
            }
            set {
                this.solutionGroupField = value;
            }
        }

        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string PI {
            get {
                return this.piField;
            }
            set {
                this.piField = value;
            }
        }
        
        public SharePointListMapInfo[] SharePointLists {
            get {
                return this.sharePointListsField;
            }
            set {
                this.sharePointListsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public string FriendlyName {
            get {
                return this.friendlyNameField;
            }
            set {
                this.friendlyNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> DomainId {
            get {
                return this.domainIdField;
            }
            set {
                this.domainIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IconId {
            get {
                return this.iconIdField;
            }
            set {
                this.iconIdField = value;
            }
        }
        
        public bool DisableHrefInject {
            get {
                return this.disableHrefInjectField;
            }
            set {
                this.disableHrefInjectField = value;
            }
        }

        public bool IsSystemDocumentType {
            get {
                return this.isSystemDocumentTypeField;
            }
            set {
                this.isSystemDocumentTypeField = value;
            }
        }
    }
}
#pragma warning restore 1591
