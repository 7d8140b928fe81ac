<%@ Control Language="C#" AutoEventWireup="true" Inherits="EvriRen.Modules.LanraVexNews.Administration.EditSettings" %>
<%@ Register TagPrefix="lvn" Namespace="EvriRen.Modules.LanraVexnews.Library" Assembly="EvriRen.Modules.LanraVexNews" %>
<%-- Settings page of the news module. Every server control below carries the ID and type of a
     field declared in EditSettings.Fields.ascx.cs. --%>
<asp:Literal ID="liAdminNavigation" runat="server" />
<asp:Literal ID="literalFlashMessage" runat="server" />
<asp:Panel ID="pnlUseGeneralSettingsAll" runat="server" Visible="false">
    <asp:Label ID="lblUseGeneralSettingsAll" runat="server" Text="This module follows the general (portal) settings." />
</asp:Panel>
<asp:Panel ID="pnlAllSettings" runat="server">
    <h2><%= NewsSettings %></h2>
    <p>
        <asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSaveSettings_Click" />
        <asp:LinkButton ID="btnSaveAndClose" runat="server" Text="Save and close" OnClick="btnSaveClose_Click" />
        <a href="#" onclick="lvnToggleAll(true);return false;"><%= Expandall %></a>
        <a href="#" onclick="lvnToggleAll(false);return false;"><%= Collapseall %></a>
        <asp:CheckBox ID="cbAutoAdd" runat="server" Visible="false" Text="Add automatically" />
    </p>
    <p><asp:Label ID="lblSettingSitle" runat="server" /></p>
    <asp:HiddenField ID="hfIsInGeneralSettings" runat="server" />
    <table>
        <tr><td>Settings for this module</td><td><asp:RadioButtonList ID="rblSettingsMode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblSettingsMode_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Follow the general (portal) settings</asp:ListItem><asp:ListItem Value="1" Selected="true">Use settings of this module</asp:ListItem></asp:RadioButtonList> <asp:LinkButton ID="lbEnableEditPortalSettings" runat="server" Visible="false" Text="Edit the general settings" CausesValidation="false" OnClick="lbEnableEditPortalSettings_Click" /></td></tr>
    </table>
    <asp:Panel ID="pnlPortalSharing" runat="server">
        <table>
            <tr><td>Share content with portals</td><td><asp:ListBox ID="lbSharingPortalID" runat="server" SelectionMode="Multiple" Rows="4" /> <asp:HiddenField ID="hfSelectedSharingPortalID" runat="server" /> <asp:Button ID="btnSharingPortal" runat="server" Text="Apply portal sharing" CausesValidation="false" OnClick="btnSharingPortal_Click" /></td></tr>
        </table>
    </asp:Panel>

    <h3 data-pnl="<%= pnlPerformanceSettings.ClientID %>" data-hf="<%= hfPerformanceSettings.ClientID %>" onclick="lvnToggle(this)">Performance</h3>
    <asp:HiddenField ID="hfPerformanceSettings" runat="server" />
    <asp:Panel ID="pnlPerformanceSettings" runat="server">
        <asp:RadioButtonList ID="rblPerformanceSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblPerformanceSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlPerformanceSettingsTable" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbQueryPermissionsPerArticles" runat="server" Text="Check permissions per article" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbQueryModulePermissions" runat="server" Text="Check module permissions" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlPermissions.ClientID %>" data-hf="<%= hfPermissionsState.ClientID %>" onclick="lvnToggle(this)"><%= Permissions %></h3>
    <asp:HiddenField ID="hfPermissionsState" runat="server" />
    <asp:Panel ID="pnlPermissions" runat="server">
        <lvn:ItemStateRadioButtonList ID="rblPermisionsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblPermisionsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></lvn:ItemStateRadioButtonList>
        <asp:Panel ID="pnlPermissionsSettings" runat="server">
            <h4><%= Rolepermissions %></h4>
            <asp:GridView ID="gvRolePremissions" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvPremissions_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Role">
                        <ItemTemplate>
                            <asp:Label ID="lblUserName" runat="server" Text='<%# Eval("RoleName") %>' />
                            <asp:HiddenField ID="hfnRoleID" runat="server" Value='<%# Eval("RoleID") %>' />
                            <asp:HiddenField ID="hfUserID" runat="server" Value='<%# Eval("PermissionID") %>' />
                            <asp:HiddenField ID="hdnSelectedPrivileges" runat="server" Value='<%# Eval("SelectedPrivileges") %>' />
                            <asp:HiddenField ID="hdnSelectedLimits" runat="server" Value='<%# string.IsNullOrEmpty(Convert.ToString(Eval("SelectedLimits"))) ? "{}" : Convert.ToString(Eval("SelectedLimits")) %>' />
                            <%-- Row controls that only the row-binding and styling code reads (gvPremissions_RowDataBound, ApplyRolePermissionStyles): kept, not shown. --%>
                            <asp:PlaceHolder runat="server" Visible="false">
                                <asp:HiddenField ID="hfRoleId" runat="server" Value='<%# Eval("RoleID") %>' />
                                <asp:HiddenField ID="hfIsDefault" runat="server" />
                                <asp:HiddenField ID="hfCheckApplyAll" runat="server" />
                                <asp:CheckBox ID="cbApprove" runat="server" />
                                <asp:CheckBox ID="cbAddEditCategories" runat="server" />
                                <asp:CheckBox ID="cbDocumentDownload" runat="server" />
                                <asp:CheckBox ID="cbDocumentUpload" runat="server" />
                                <asp:CheckBox ID="cbUseAllCategories" runat="server" />
                                <asp:CheckBox ID="cbViewPaidContent" runat="server" />
                                <asp:CheckBox ID="cbAllowToComment" runat="server" />
                                <asp:RadioButton ID="rbShowAllCategs" runat="server" GroupName="RowShowIn" Checked='<%# Convert.ToBoolean(Eval("ShowAllCategories") is DBNull ? (object)false : Eval("ShowAllCategories")) %>' />
                                <asp:RadioButton ID="rbShowSelectedCategories" runat="server" GroupName="RowShowIn" Checked='<%# !Convert.ToBoolean(Eval("ShowAllCategories") is DBNull ? (object)false : Eval("ShowAllCategories")) %>' />
                                <asp:RadioButton ID="rbHideSelectedCategories" runat="server" GroupName="RowShowIn" />
                                <asp:RadioButton ID="rbHideAllCategoies" runat="server" GroupName="RowShowIn" />
                                <asp:RadioButton ID="rbShowAllCategoriesEx" runat="server" GroupName="RowAddTo" Checked='<%# Convert.ToBoolean(Eval("AddArticleToAll") is DBNull ? (object)false : Eval("AddArticleToAll")) %>' />
                                <asp:RadioButton ID="rbHideAllCategAdd" runat="server" GroupName="RowAddTo" Checked='<%# !Convert.ToBoolean(Eval("AddArticleToAll") is DBNull ? (object)false : Eval("AddArticleToAll")) %>' />
                                <asp:RadioButton ID="rbHideSelectedCategoriesAdd" runat="server" GroupName="RowAddTo" />
                                <asp:LinkButton ID="lbRemove" runat="server" CausesValidation="false" Text="Remove" />
                                <asp:LinkButton ID="lbPermAll" runat="server" CausesValidation="false" Text="Add to all" />
                                <asp:LinkButton ID="lbApplyAllTemp" runat="server" CausesValidation="false" Text="Apply to all" />
                                <asp:RadioButton ID="rbGiven" runat="server" GroupName="RowGiven" />
                                <asp:RadioButton ID="rbDenied" runat="server" GroupName="RowGiven" />
                                <asp:RadioButton ID="rbInherited" runat="server" GroupName="RowGiven" />
                                <asp:LinkButton ID="lbInherited" runat="server" CausesValidation="false" Text="Inherited" />
                                <asp:LinkButton ID="lbDenied" runat="server" CausesValidation="false" Text="Denied" />
                                <asp:Panel ID="tabsGiven" runat="server" />
                                <asp:RadioButton ID="rbApprovedNew" runat="server" GroupName="RowApproved" />
                                <asp:RadioButton ID="rbApprovedEdited" runat="server" GroupName="RowApproved" />
                                <asp:RadioButton ID="rbApprovedNothing" runat="server" GroupName="RowApproved" />
                                <asp:Panel ID="tabsApproved" runat="server" />
                            </asp:PlaceHolder>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Approve articles"><ItemTemplate><asp:CheckBox ID="SubmitArticleCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("ApproveArticles") is DBNull ? (object)false : Eval("ApproveArticles")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Download documents"><ItemTemplate><asp:CheckBox ID="DocumentDownloadCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("DocumentDownload") is DBNull ? (object)false : Eval("DocumentDownload")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Add and edit categories"><ItemTemplate><asp:CheckBox ID="AddEditCategoriesCheck" runat="server" Visible='<%# showAddEditCategoriesButton %>' Checked='<%# Convert.ToBoolean(Eval("AddEditCategories") is DBNull ? (object)false : Eval("AddEditCategories")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Comment"><ItemTemplate><asp:CheckBox ID="AllowToCommentCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("AllowToComment") is DBNull ? (object)false : Eval("AllowToComment")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Approve comments"><ItemTemplate><asp:CheckBox ID="ApproveCommentCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("ApproveComments") is DBNull ? (object)false : Eval("ApproveComments")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Paid content"><ItemTemplate><asp:CheckBox ID="AccessPaidContentCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("ViewPaidContent") is DBNull ? (object)false : Eval("ViewPaidContent")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Event registration"><ItemTemplate><asp:CheckBox ID="EventRegistrationCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("EventRegistration") is DBNull ? (object)false : Eval("EventRegistration")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Shows articles of">
                        <ItemTemplate>
                            <asp:RadioButton ID="rbnShowCategoryAll" runat="server" GroupName="ShowIn" Text="All categories" Checked='<%# Convert.ToBoolean(Eval("ShowAllCategories") is DBNull ? (object)false : Eval("ShowAllCategories")) %>' />
                            <asp:RadioButton ID="rbnShowCategorySelected" runat="server" GroupName="ShowIn" Text="Selected categories" Checked='<%# !Convert.ToBoolean(Eval("ShowAllCategories") is DBNull ? (object)false : Eval("ShowAllCategories")) %>' />
                            <asp:RadioButton ID="rbnShowCategoryNone" runat="server" GroupName="ShowIn" Text="No category" />
                            <asp:Panel ID="pnlListBoxCategAddEx" runat="server">
                                <asp:TextBox ID="tbCategs" runat="server" ReadOnly="true" />
                                <asp:HiddenField ID="hfCategories" runat="server" />
                            </asp:Panel>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Adds articles to">
                        <ItemTemplate>
                            <asp:RadioButton ID="rbnAddArticleAll" runat="server" GroupName="AddTo" Text="All categories" Enabled='<%# IsPortalSharingCheck(Convert.ToInt32(Eval("RoleID")), true) %>' Checked='<%# Convert.ToBoolean(Eval("AddArticleToAll") is DBNull ? (object)false : Eval("AddArticleToAll")) %>' />
                            <asp:RadioButton ID="rbnAddArticleSelected" runat="server" GroupName="AddTo" Text="Selected categories" Enabled='<%# IsPortalSharingCheck(Convert.ToInt32(Eval("RoleID")), true) %>' Checked='<%# !Convert.ToBoolean(Eval("AddArticleToAll") is DBNull ? (object)false : Eval("AddArticleToAll")) %>' />
                            <asp:RadioButton ID="rbnAddToCategoryChkCheck" runat="server" GroupName="AddTo" Text="Cannot add articles" Enabled='<%# IsPortalSharingCheck(Convert.ToInt32(Eval("RoleID")), true) %>' />
                            <asp:Panel ID="pnlListBoxCategAdd" runat="server">
                                <asp:TextBox ID="tbCategsAdd" runat="server" ReadOnly="true" />
                                <asp:HiddenField ID="hfUseID" runat="server" />
                            </asp:Panel>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <h4><%= Userpermissions %></h4>
            <asp:GridView ID="gvUserPremissions" runat="server" AutoGenerateColumns="false" DataKeyNames="PermissionID" OnRowDataBound="gvUserPremissions_RowDataBound" OnRowDeleting="gvUserPremissions_RowDeleting">
                <Columns>
                    <asp:TemplateField HeaderText="User">
                        <ItemTemplate>
                            <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Username"))) %>
                            <asp:HiddenField ID="hfnUserID" runat="server" Value='<%# Eval("UserID") %>' />
                            <asp:HiddenField ID="hfPermissionID" runat="server" Value='<%# Eval("PermissionID") %>' />
                            <asp:HiddenField ID="hdnSelectedPrivileges" runat="server" Value='<%# Eval("SelectedPrivileges") %>' />
                            <asp:HiddenField ID="hdnSelectedLimits" runat="server" Value='<%# string.IsNullOrEmpty(Convert.ToString(Eval("SelectedLimits"))) ? "{}" : Convert.ToString(Eval("SelectedLimits")) %>' />
                            <%-- Row controls that only the row-binding and styling code reads (gvUserPremissions_RowDataBound, ApplyUserPermissionStyles): kept, not shown. --%>
                            <asp:PlaceHolder runat="server" Visible="false">
                                <asp:HiddenField ID="hfIsSelected" runat="server" />
                                <asp:HiddenField ID="hfUserIsDefault" runat="server" />
                                <asp:RadioButton ID="rbNoPremissions" runat="server" GroupName="RowView" />
                                <asp:RadioButton ID="rbPermissionsView" runat="server" GroupName="RowView" />
                                <asp:RadioButton ID="rbNoPermissionsAdd" runat="server" GroupName="RowAdd" />
                                <asp:RadioButton ID="rbPermissionsAdd" runat="server" GroupName="RowAdd" />
                                <asp:LinkButton ID="lbtnUserCatAdd" runat="server" CausesValidation="false" Text="Categories" />
                                <asp:RadioButton ID="rbUserGiven" runat="server" GroupName="RowGiven" />
                                <asp:RadioButton ID="rbUserDenied" runat="server" GroupName="RowGiven" />
                                <asp:RadioButton ID="rbUserInherited" runat="server" GroupName="RowGiven" />
                                <asp:LinkButton ID="lbInherited" runat="server" CausesValidation="false" Text="Inherited" />
                                <asp:LinkButton ID="lbDenied" runat="server" CausesValidation="false" Text="Denied" />
                                <asp:Panel ID="tabsGiven" runat="server" />
                                <asp:RadioButton ID="rbUserApprovedNew" runat="server" GroupName="RowApproved" />
                                <asp:RadioButton ID="rbUserApprovedEdited" runat="server" GroupName="RowApproved" />
                                <asp:RadioButton ID="rbUserApprovedNothing" runat="server" GroupName="RowApproved" />
                                <asp:Panel ID="tabsApproved" runat="server" />
                            </asp:PlaceHolder>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Approve articles"><ItemTemplate><asp:CheckBox ID="SubmitArticleCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("ApproveArticles") is DBNull ? (object)false : Eval("ApproveArticles")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Download documents"><ItemTemplate><asp:CheckBox ID="DocumentDownloadCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("DocumentDownload") is DBNull ? (object)false : Eval("DocumentDownload")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Add and edit categories"><ItemTemplate><asp:CheckBox ID="AddEditCategoriesCheck" runat="server" Visible='<%# showAddEditCategoriesButton %>' Checked='<%# Convert.ToBoolean(Eval("AddEditCategories") is DBNull ? (object)false : Eval("AddEditCategories")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Comment"><ItemTemplate><asp:CheckBox ID="AllowToCommentCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("AllowToComment") is DBNull ? (object)false : Eval("AllowToComment")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Approve comments"><ItemTemplate><asp:CheckBox ID="ApproveCommentCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("ApproveComments") is DBNull ? (object)false : Eval("ApproveComments")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Paid content"><ItemTemplate><asp:CheckBox ID="AccessPaidContentCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("ViewPaidContent") is DBNull ? (object)false : Eval("ViewPaidContent")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Event registration"><ItemTemplate><asp:CheckBox ID="EventRegistrationCheck" runat="server" Checked='<%# Convert.ToBoolean(Eval("EventRegistration") is DBNull ? (object)false : Eval("EventRegistration")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Shows articles of">
                        <ItemTemplate>
                            <asp:RadioButton ID="rbnShowCategoryAll" runat="server" GroupName="ShowIn" Text="All categories" Checked='<%# Convert.ToBoolean(Eval("ShowAllCategories") is DBNull ? (object)false : Eval("ShowAllCategories")) %>' />
                            <asp:RadioButton ID="rbnShowCategorySelected" runat="server" GroupName="ShowIn" Text="Selected categories" Checked='<%# !Convert.ToBoolean(Eval("ShowAllCategories") is DBNull ? (object)false : Eval("ShowAllCategories")) %>' />
                            <asp:RadioButton ID="rbnShowCategoryNone" runat="server" GroupName="ShowIn" Text="No category" />
                            <asp:Panel ID="pnlShowCat" runat="server">
                                <asp:TextBox ID="tbShowCat" runat="server" ReadOnly="true" />
                                <asp:HiddenField ID="hfShowInCategoryIDs" runat="server" />
                            </asp:Panel>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Adds articles to">
                        <ItemTemplate>
                            <asp:RadioButton ID="rbnAddArticleAll" runat="server" GroupName="AddTo" Text="All categories" Enabled='<%# UserCheckPortalSharing(true) %>' Checked='<%# Convert.ToBoolean(Eval("AddArticleToAll") is DBNull ? (object)false : Eval("AddArticleToAll")) %>' />
                            <asp:RadioButton ID="rbnAddArticleSelected" runat="server" GroupName="AddTo" Text="Selected categories" Enabled='<%# UserCheckPortalSharing(true) %>' Checked='<%# !Convert.ToBoolean(Eval("AddArticleToAll") is DBNull ? (object)false : Eval("AddArticleToAll")) %>' />
                            <asp:RadioButton ID="rbnAddToCategoryChkCheck" runat="server" GroupName="AddTo" Text="Cannot add articles" Enabled='<%# UserCheckPortalSharing(true) %>' />
                            <asp:Panel ID="pnlAddInCat" runat="server">
                                <asp:TextBox ID="tbAddInCat" runat="server" ReadOnly="true" />
                                <asp:HiddenField ID="hfAddInCategoryID" runat="server" />
                            </asp:Panel>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" CausesValidation="false" Text="Delete" /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <% if (showElementPortalSharing) { %>
            <table>
                <tr><td>Add a user by name</td><td><asp:TextBox ID="tbUserNameToAdd" runat="server" /> <asp:HiddenField ID="hfUserIdToAdd" runat="server" /> <asp:LinkButton ID="lbUsernameAdd" runat="server" Text="Add user" CausesValidation="false" OnClick="lbUsernameAdd_Click" /> <asp:Label ID="lblAdduserMessage" runat="server" /></td></tr>
            </table>
            <% } %>
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbAuthorsEditOwnArticles" runat="server" Text="Authors can edit only their own articles" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbShowDocumentsWithoutPermissions" runat="server" Text="Show documents without permissions" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbPreventArticleDeletion" runat="server" Text="Prevent article deletion" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlMainDisplaySettigs.ClientID %>" data-hf="<%= hfMainDisplaySettigsState.ClientID %>" onclick="lvnToggle(this)"><%= Maindisplay %></h3>
    <asp:HiddenField ID="hfMainDisplaySettigsState" runat="server" />
    <asp:Panel ID="pnlMainDisplaySettigs" runat="server">
        <asp:RadioButtonList ID="rblMainDisplaySettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblMainDisplaySettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlMainDisplaySettigsTable" runat="server">
            <table>
                <tr><td>Article list view</td><td><asp:DropDownList ID="ddlSelectArticleDisplayView" runat="server" OnSelectedIndexChanged="ddlSelectArticleDisplayView_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="Grid">Articles</asp:ListItem><asp:ListItem Value="CatalogView">Category catalog</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td>Number of articles per page</td><td><asp:TextBox ID="tbNumberOfPosts" runat="server" /> <asp:RequiredFieldValidator ID="rfvNumberOfPosts" runat="server" ControlToValidate="tbNumberOfPosts" ErrorMessage="Enter the number of articles." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvNumberOfPosts" runat="server" ControlToValidate="tbNumberOfPosts" Type="Integer" MinimumValue="0" MaximumValue="10000" ErrorMessage="Enter a whole number from 0 to 10000." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbDispalayAsTable" runat="server" Text="Display the articles as a table" OnCheckedChanged="cbDispalayAsTable_CheckedChanged" AutoPostBack="true" /></td></tr>
                <tr><td colspan="2">
                    <div id="divDisplayTableProperties" runat="server">
                        <span id="lblDisplayTableProperties" runat="server"><%= Columnproperties %></span>
                        <table>
                            <tr><td><span id="lblNumberColumnsInTable" runat="server"><%= Numofcolumns %></span></td><td><asp:TextBox ID="tbNumberOfPostColumns" runat="server" /> <asp:RequiredFieldValidator ID="rfvNumberOfPostColumns" runat="server" ControlToValidate="tbNumberOfPostColumns" Enabled="false" ErrorMessage="Enter the number of columns." Display="Dynamic" CssClass="normalRed" /></td></tr>
                            <tr><td><span id="lblColumnWidth" runat="server"><%= Columnwidth %></span></td><td><asp:TextBox ID="tbxColumnWidth" runat="server" /> <asp:RequiredFieldValidator ID="rfvColumnWidth" runat="server" ControlToValidate="tbxColumnWidth" Enabled="false" ErrorMessage="Enter the column width." Display="Dynamic" CssClass="normalRed" /></td></tr>
                        </table>
                    </div>
                </td></tr>
                <tr><td>Total number of articles</td><td><asp:TextBox ID="tbTotalNumberOfPosts" runat="server" /> <asp:RequiredFieldValidator ID="rfvTotalNumberOfPosts" runat="server" ControlToValidate="tbTotalNumberOfPosts" ErrorMessage="Enter the total number of articles." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvTotalNumberOfPosts" runat="server" ControlToValidate="tbTotalNumberOfPosts" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="Enter a whole number from 0 to 100000." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Open article details in</td><td><asp:DropDownList ID="ddlOpenDetails" runat="server" /></td></tr>
                <tr><td>Custom language files</td><td><asp:DropDownList ID="ddlCustomResxFolder" runat="server" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbShowPaging" runat="server" Text="Show paging" OnCheckedChanged="cbShowPaging_CheckedChanged" AutoPostBack="true" /></td></tr>
                <tr><td colspan="2">
                    <asp:Panel ID="pnlPaginationSettings" runat="server">
                        <p><%= Paginationsettings %></p>
                        <table>
                            <tr><td>Pagination type</td><td><asp:RadioButtonList ID="rblPaginationType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="-1" Selected="true">Page links</asp:ListItem><asp:ListItem Value="0">Load more button</asp:ListItem><asp:ListItem Value="1">Load on scroll</asp:ListItem></asp:RadioButtonList></td></tr>
                            <tr id="rowNormalPaginationOptions" runat="server"><td>Number of page links</td><td><asp:TextBox ID="tbNumberOfPagerLinks" runat="server" /> <asp:RequiredFieldValidator ID="rfvNumberOfPostColumns1" runat="server" ControlToValidate="tbNumberOfPagerLinks" ErrorMessage="Enter the number of page links." Display="Dynamic" CssClass="normalRed" /></td></tr>
                        </table>
                    </asp:Panel>
                </td></tr>
                <tr><td colspan="2">
                    <asp:Panel ID="pnlLocalization" runat="server">
                        <p><%= LocalizationText %></p>
                        <asp:CheckBox ID="cbHideUnlocalizedItems" runat="server" Text="Hide items not translated into the current language" />
                    </asp:Panel>
                </td></tr>
                <tr><td><%= Modulecontainer %></td><td><asp:CheckBox ID="cbDynamicModuleConatinerTitle" runat="server" Text="Show the article title as the module title" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbControlBarInArticleList" runat="server" Text="Show the control bar in the article list" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbControlBarInArticleDetails" runat="server" Text="Show the control bar in the article details" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlAdvancedArticleSettings.ClientID %>" data-hf="<%= hfAdvancedArticleSettingsState.ClientID %>" onclick="lvnToggle(this)"><%= Advanceddisplaysettings %></h3>
    <asp:HiddenField ID="hfAdvancedArticleSettingsState" runat="server" />
    <asp:Panel ID="pnlAdvancedArticleSettings" runat="server">
        <asp:RadioButtonList ID="rblAdvancedArticleSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblAdvancedArticleSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlAdvancedArticleSettingsSourceTable" runat="server">
            <table>
                <tr><td>Skip the first articles</td><td><asp:TextBox ID="tbStartingArticleNumber" runat="server" /> <asp:RequiredFieldValidator ID="rfvStartingArticleNumber" runat="server" ControlToValidate="tbStartingArticleNumber" ErrorMessage="Enter the starting article number." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvStartingArticleNumber" runat="server" ControlToValidate="tbStartingArticleNumber" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="Enter a whole number from 0 to 100000." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAllModules" runat="server" Text="Show articles of all modules" /></td></tr>
                <tr><td>Open article links on page</td><td><asp:DropDownList ID="ddlOpenDetailsPage" runat="server" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbPassCategoryID" runat="server" Text="Pass the category id in article links" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbCategoryInArticleLink" runat="server" Text="Put the category into article links" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbOpenCategoryFirstArticle" runat="server" Text="Open the first article of a category" OnCheckedChanged="cbOpenCategoryFirstArticle_CheckedChanged" AutoPostBack="true" /></td></tr>
                <tr id="trOpenCategoryFirstArticleIfMorethanOne" runat="server" Visible="false"><td colspan="2"><asp:CheckBox ID="cbOpenCategoryFirstArticleIfMorethanOne" runat="server" Text="Only when the category has one article" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbOpenFirstArticleByDate" runat="server" Text="Open the first article by date" OnCheckedChanged="cbOpenFirstArticleByDate_CheckedChanged" AutoPostBack="true" /></td></tr>
                <tr id="trOpenFirstArticleByDateIfMorethanOne" runat="server" Visible="false"><td colspan="2"><asp:CheckBox ID="cbOpenFirstArticleByDateIfMorethanOne" runat="server" Text="Only when there is one article" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbOpenFirstArticle" runat="server" Text="Open the first article" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbUserIDInLink" runat="server" Text="Put the user id into article links" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAdminFuturePostsVisible" runat="server" Text="Administrators see articles published in the future" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbReplaceDNNTokens" runat="server" Text="Replace site tokens" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbOpenArticleLinkInListMode" runat="server" Text="Open article links in list mode" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbOverrideOnlyFiltersPassedByQueryString" runat="server" Text="Override only filters passed in the address" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbReplaceDNNSharpMyTokens" runat="server" Text="Replace My Tokens" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableWebpImages" runat="server" Text="Create WebP images" /></td></tr>
                <tr><td>WebP quality</td><td><asp:TextBox ID="tbWebpImageQuality" runat="server" /> <asp:RequiredFieldValidator ID="rfvWebpImageQuality" runat="server" ControlToValidate="tbWebpImageQuality" ErrorMessage="Enter the WebP quality." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvWebpImageQuality" runat="server" ControlToValidate="tbWebpImageQuality" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage="Enter a whole number from 0 to 100." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbRedirectToAnotherInstance" runat="server" Text="Redirect to another module instance" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlArticleSettings.ClientID %>" data-hf="<%= hfArticleSettingsState.ClientID %>" onclick="lvnToggle(this)"><%= Categoryandauthorselection %></h3>
    <asp:HiddenField ID="hfArticleSettingsState" runat="server" />
    <asp:Panel ID="pnlArticleSettings" runat="server">
        <lvn:ItemStateRadioButtonList ID="rblArticleSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblArticleSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></lvn:ItemStateRadioButtonList>
        <asp:Panel ID="pnlArticleSettingsTable" runat="server">
            <table>
                <tr><td>Filter articles</td><td><asp:RadioButtonList ID="rblFilterArticlesBy" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblFilterArticlesBy_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="ByCategories" Selected="true">By categories, authors and tags</asp:ListItem><asp:ListItem Value="filter-by-article">By chosen articles</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>Order articles by</td><td><asp:DropDownList ID="ddlOrderPostsBy" runat="server" /> <asp:DropDownList ID="ddlAscOrder" runat="server"><asp:ListItem Value="ASC">Ascending</asp:ListItem><asp:ListItem Value="DESC">Descending</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td>Date range</td><td><asp:RadioButtonList ID="rblRestrictionByDateRange" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="articles-and-events" Selected="true">All dates</asp:ListItem><asp:ListItem Value="1">Only the last days:</asp:ListItem></asp:RadioButtonList> <asp:TextBox ID="tbxRestrictionByDateRange" runat="server" /></td></tr>
            </table>
            <asp:UpdatePanel ID="upFilterPerArticle" runat="server" OnUnload="UpdatePanel_Unload"><ContentTemplate>
                <asp:UpdateProgress ID="uppFilterPerArticle" runat="server" AssociatedUpdatePanelID="upFilterPerArticle"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
                <table id="tblPerArticleFilter" runat="server" Visible="false">
                    <tr><td><%= Selectarticles %></td></tr>
                    <tr><td><asp:CheckBox ID="cbFilterByArticlesOpenArticleDetails" runat="server" Text="Open the article details of the chosen articles" /></td></tr>
                    <tr><td>Category: <asp:DropDownList ID="ddlCategoryIDListFilterByArticle" runat="server" AppendDataBoundItems="true" OnSelectedIndexChanged="ddlCategoryIDListFilterByArticle_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Choose a category</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>
                        <div id="divFilterByArticles" runat="server">
                            <asp:DataList ID="dlFilterPerArticle" runat="server" RepeatLayout="Flow">
                                <ItemTemplate><a href="#" onclick="return lvnPick(this, '<%# hfSelectedArticles.ClientID %>', '<%# filterContentByArticlesNoTagsMsg.ClientID %>', '<%# Convert.ToString(Eval("ArticleID")) %>');"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("ArticleTitle"))) %></a></ItemTemplate>
                            </asp:DataList>
                            <asp:HiddenField ID="hgPageIDFilterByArticleID" runat="server" Value="1" />
                            <asp:Panel ID="pnlArticlePager" runat="server" Visible="false">
                                <asp:LinkButton ID="ibArticlePagerFirst" runat="server" Text="&laquo;" CausesValidation="false" OnClick="ibArticlePagerFirst_Click" />
                                <asp:LinkButton ID="ibArticlePagerLeft" runat="server" Text="&lsaquo;" CausesValidation="false" OnClick="ibArticlePagerLeft_Click" />
                                <asp:Repeater ID="repPaggeingFilterByArticle" runat="server" OnItemCommand="repPaggeingFilterByArticle_ItemCommand"><ItemTemplate><asp:LinkButton runat="server" CausesValidation="false" CommandArgument='<%# Eval("ID") %>' CssClass='<%# Eval("MessageRow") %>' Text='<%# Eval("ID") %>' /></ItemTemplate></asp:Repeater>
                                <asp:LinkButton ID="ibArticlePagerRight" runat="server" Text="&rsaquo;" CausesValidation="false" OnClick="ibArticlePagerRight_Click" />
                                <asp:LinkButton ID="ibArticlePagerLast" runat="server" Text="&raquo;" CausesValidation="false" OnClick="ibArticlePagerLast_Click" />
                            </asp:Panel>
                            <p><%= Selectedarticles %></p>
                            <div id="filterContentByArticlesNoTagsMsg" runat="server">Click an article above to add it.</div>
                            <div id="<%= hfSelectedArticles.ClientID %>_list" onclick="lvnUnpick(event, '<%= hfSelectedArticles.ClientID %>')"><asp:Literal ID="ListOfselectedArticles" runat="server" /></div>
                            <asp:HiddenField ID="hfSelectedArticles" runat="server" />
                        </div>
                    </td></tr>
                </table>
            </ContentTemplate></asp:UpdatePanel>
            <table id="tblDefaultArticleFilter" runat="server">
                <tr><td colspan="2"><%= Categories %></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbDisplayAllCategories" runat="server" Text="Show articles of all categories" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAutoAddCatChilds" runat="server" Text="Add child categories automatically" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbUseANDOperatorByCategory" runat="server" Text="Articles must be in all chosen categories" /></td></tr>
                <tr><td colspan="2"><div id="tblSelectCategories" runat="server"><asp:PlaceHolder ID="phDinamicTreeView" runat="server" /></div></td></tr>
                <tr id="rowCatalogCategories" runat="server" Visible="false"><td><asp:CheckBox ID="cbBoundModuleToCategory" runat="server" Text="Bind this module to a category" OnCheckedChanged="cbBoundModuleToCategory_CheckedChanged" AutoPostBack="true" /></td><td><asp:DropDownList ID="ddlCatogoryBound" runat="server" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbShowAllAuthors" runat="server" Text="Show articles of all authors" /></td></tr>
                <tr><td colspan="2"><asp:PlaceHolder ID="phGroupsAndAuthorsTreeView" runat="server" /> <asp:CustomValidator ID="cvAuthorsTreeview" runat="server" ErrorMessage="Choose at least one author." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbFeaturedArticles" runat="server" Text="Show only featured articles" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbFeaturedOnTop" runat="server" Text="Show featured articles first" /></td></tr>
                <tr><td>Show</td><td><asp:RadioButtonList ID="rblFilterContent" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="true">Articles</asp:ListItem><asp:ListItem Value="1">Events</asp:ListItem><asp:ListItem Value="articles-and-events">Articles and events</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr id="rowFilterByEvents" runat="server"><td>Past events</td><td><asp:RadioButtonList ID="rblLimitBackEvents" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="articles-and-events">Show all past events</asp:ListItem><asp:ListItem Value="1">Show past events of the last days:</asp:ListItem><asp:ListItem Value="0" Selected="true">Do not show past events</asp:ListItem></asp:RadioButtonList> <asp:TextBox ID="tbPastEventLimit" runat="server" Text="0" /> <asp:RequiredFieldValidator ID="rfvPastEventLimit" runat="server" ControlToValidate="tbPastEventLimit" ErrorMessage="Enter a number of days." Display="Dynamic" CssClass="normalRed" /> <asp:CompareValidator ID="cvPastEventLimit" runat="server" ControlToValidate="tbPastEventLimit" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a whole number of days." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbFilterArticlesByTags" runat="server" Text="Filter articles by tags" OnCheckedChanged="cbFilterArticlesByTags_CheckedChanged" AutoPostBack="true" /> <%= Selecttagstofilterarticles %></td></tr>
                <tr id="trFilterArticlesByTags" runat="server" Visible="false"><td colspan="2">
                    <asp:UpdatePanel ID="upArticleTags" runat="server" OnUnload="UpdatePanel_Unload"><ContentTemplate>
                        <asp:UpdateProgress ID="uppArticleTags" runat="server" AssociatedUpdatePanelID="upArticleTags"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
                        <asp:LinkButton ID="lbAllAddedTags" runat="server" CausesValidation="false" OnClick="lbAllAddedTags_Click"><%= AllTags %></asp:LinkButton>
                        <asp:LinkButton ID="lbMostPopularTags" runat="server" CausesValidation="false" OnClick="lbMostPopularTags_Click"><%= MostPopularFirst %></asp:LinkButton>
                        <asp:LinkButton ID="lbLastAddedTags" runat="server" CausesValidation="false" OnClick="lbLastAddedTags_Click"><%= LastAddedDirst %></asp:LinkButton>
                        <asp:DataList ID="dlListOfExistingTags" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                            <ItemTemplate><a href="#" onclick="return lvnPick(this, '<%# hfSelectedTags.ClientID %>', '<%# filterContentByTagsNoTagsMsg.ClientID %>', '<%# Convert.ToString(Eval("TagID")) %>');"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Title"))) %></a></ItemTemplate>
                        </asp:DataList>
                        <asp:HiddenField ID="hgPageIDFilterByTags" runat="server" Value="0" />
                        <asp:Panel ID="pnlFilterByTagsPager" runat="server" Visible="false">
                            <asp:LinkButton ID="ibFilterByTagsFirst" runat="server" Text="&laquo;" CausesValidation="false" OnClick="ibFilterByTagsFirst_Click" />
                            <asp:LinkButton ID="ibFilterByTagsLeft" runat="server" Text="&lsaquo;" CausesValidation="false" OnClick="ibFilterByTagsLeft_Click" />
                            <asp:Repeater ID="repPaggeingFilterByTags" runat="server" OnItemCommand="repPaggeingFilterByTags_ItemCommand"><ItemTemplate><asp:LinkButton runat="server" CausesValidation="false" CommandArgument='<%# Eval("ID") %>' CssClass='<%# Eval("MessageRow") %>' Text='<%# Eval("PageNumber") %>' /></ItemTemplate></asp:Repeater>
                            <asp:LinkButton ID="ibFilterByTagsRight" runat="server" Text="&rsaquo;" CausesValidation="false" OnClick="ibFilterByTagsRight_Click" />
                            <asp:LinkButton ID="ibFilterByTagsLast" runat="server" Text="&raquo;" CausesValidation="false" OnClick="ibFilterByTagsLast_Click" />
                        </asp:Panel>
                        <p><%= Selectedtags %></p>
                        <div id="filterContentByTagsNoTagsMsg" runat="server">Click a tag above to add it.</div>
                        <div id="<%= hfSelectedTags.ClientID %>_list" onclick="lvnUnpick(event, '<%= hfSelectedTags.ClientID %>')"><asp:Literal ID="ListOfselectedTags" runat="server" /></div>
                        <asp:HiddenField ID="hfSelectedTags" runat="server" />
                    </ContentTemplate></asp:UpdatePanel>
                </td></tr>
            </table>
            <asp:UpdatePanel ID="UpFilterByCustomFields" runat="server" OnUnload="UpdatePanel_Unload"><ContentTemplate>
                <asp:UpdateProgress ID="UppFilterByCustomFields" runat="server" AssociatedUpdatePanelID="UpFilterByCustomFields"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
                <table id="tblDefaultArticleFilterCF" runat="server">
                    <tr><td><%= locCustomFieldsHeader %></td></tr>
                    <tr id="trFilterByCustomFields" runat="server"><td><span onclick="lvnToggleNextRow(this)"><asp:CheckBox ID="cbFilterByCustomFields" runat="server" Text="Filter articles by custom fields" /></span></td></tr>
                    <tr id="trFilterByCustomFieldsEdit" runat="server"><td>
                        <asp:DropDownList ID="ddlFilterByCFTemplate" runat="server" OnSelectedIndexChanged="ddlFilterByCFTemplate_SelectedIndexChanged" AutoPostBack="true" />
                        <asp:DropDownList ID="ddlFilterByCustomField" runat="server" />
                        <asp:Button ID="btnAddCFFilter" runat="server" Text="Add filter" ValidationGroup="LanraVexNewsFilterSettings" OnClientClick="if (typeof CheckAddedCustomField == 'function') { if (!CheckAddedCustomField()) return false; addTextToHidden(this.form[this.name.replace('btnAddCFFilter', 'ddlFilterByCustomField')].value); }" OnClick="btnAddCFFilter_Click" />
                        <%-- The filter rows are built anew on each postback from hfAddedFields: they keep no view state. --%>
                        <asp:PlaceHolder ID="phCustomFieldsFilters" runat="server" EnableViewState="false" />
                        <asp:HiddenField ID="hfAddedFields" runat="server" />
                    </td></tr>
                </table>
            </ContentTemplate></asp:UpdatePanel>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlArticleRatingApprove.ClientID %>" data-hf="<%= hfArticleRatingApprove.ClientID %>" onclick="lvnToggle(this)">Article rating and approval</h3>
    <asp:HiddenField ID="hfArticleRatingApprove" runat="server" />
    <asp:Panel ID="pnlArticleRatingApprove" runat="server">
        <asp:RadioButtonList ID="rblArticleRatingApproveSettingSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblAArticleRatingApprove_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlArticleRatingApprovalSettingsTable" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbArticleRating" runat="server" Text="Allow article rating" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableArticleVoting" runat="server" Text="Allow article voting" /></td></tr>
                <tr><td>Approval workflow</td><td><asp:DropDownList ID="ddlWorkflowSelect" runat="server" DataTextField="WorkflowName" DataValueField="WorkflowID" AppendDataBoundItems="true"><asp:ListItem Value="0">No workflow</asp:ListItem></asp:DropDownList></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlThemeSettingsSource.ClientID %>" data-hf="<%= hfThemeSettingsSourceState.ClientID %>" onclick="lvnToggle(this)">Themes and templates</h3>
    <asp:HiddenField ID="hfThemeSettingsSourceState" runat="server" />
    <asp:Panel ID="pnlThemeSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblThemeSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblThemeSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlThemeSettingsSourceTable" runat="server">
            <asp:UpdatePanel ID="upThemeSettings" runat="server" OnUnload="UpdatePanel_Unload"><ContentTemplate>
                <asp:UpdateProgress ID="uppThemeSettings" runat="server" AssociatedUpdatePanelID="upThemeSettings"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
                <table>
                    <tr><td>Article list theme</td><td><asp:DropDownList ID="ddlArticleListTheme" runat="server" OnSelectedIndexChanged="ddlArticleListFolder_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
                    <tr><td>Article list style</td><td><asp:DropDownList ID="ddlArticleListDisplayStyle" runat="server" /></td></tr>
                    <tr><td>Article list template</td><td><asp:DropDownList ID="ddlArticleListTemplate" runat="server" /> <asp:HyperLink ID="hlEditHtmlTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td>Documents template (list)</td><td><asp:DropDownList ID="ddlListDocumentsTemplate" runat="server" /> <asp:HyperLink ID="hlEditListDocumentsHtmlTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td>Links template (list)</td><td><asp:DropDownList ID="ddlListLinksTemplate" runat="server" /> <asp:HyperLink ID="hlEditListLinksTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td>Related articles template (list)</td><td><asp:DropDownList ID="ddlListRelatedArticlesTemplate" runat="server" /> <asp:HyperLink ID="hlEditListRelatedArticlesTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td>Comments template (list)</td><td><asp:DropDownList ID="ddlListCommentsTemplates" runat="server" /></td></tr>
                    <tr><td>Article details theme</td><td><asp:DropDownList ID="ddlArticleDetailsTheme" runat="server" OnSelectedIndexChanged="ddlArticleDetailsFolder_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
                    <tr><td>Article details style</td><td><asp:DropDownList ID="ddlArticleDetailsDisplayStyle" runat="server" /></td></tr>
                    <tr><td>Article details template</td><td><asp:DropDownList ID="ddlArticleDetailsTemplate" runat="server" /> <asp:RequiredFieldValidator ID="rfvArticleDetails" runat="server" ControlToValidate="ddlArticleDetailsTemplate" ErrorMessage="Choose an article details template." Display="Dynamic" CssClass="normalRed" /> <asp:HyperLink ID="hlEditArticleDetailsTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td>Documents template (details)</td><td><asp:DropDownList ID="ddlDetailsDocumentsTemplate" runat="server" /> <asp:HyperLink ID="hlEditDetailsDocumentsTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td>Links template (details)</td><td><asp:DropDownList ID="ddlDetailsLinksTemplate" runat="server" /> <asp:HyperLink ID="hlEditDetailsLinksTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td>Related articles template (details)</td><td><asp:DropDownList ID="ddlDetailsRelatedArticlesTemplate" runat="server" /> <asp:HyperLink ID="hlDetailsRelatedArticlesTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td>Comments template (details)</td><td><asp:DropDownList ID="ddlArticleCommentsTheme" runat="server" /> <asp:RequiredFieldValidator ID="rfvCommentsTheme" runat="server" ControlToValidate="ddlArticleCommentsTheme" ErrorMessage="Choose a comments template." Display="Dynamic" CssClass="normalRed" /> <asp:HyperLink ID="hlEditArticleCommentsTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr id="trGravityGallerySelectTemplate" runat="server" Visible="false"><td>Gallery template</td><td><asp:DropDownList ID="ddlGravityGallerySelectTemplate" runat="server"><asp:ListItem Value="Default">Default</asp:ListItem></asp:DropDownList> <asp:HyperLink ID="hlEditGravityGallerySelectTemplate" runat="server" Text="Edit" Target="_blank" /></td></tr>
                    <tr><td colspan="2"><asp:CheckBox ID="cbThemeChanging" runat="server" Text="Allow the theme to be changed per article" /></td></tr>
                </table>
            </ContentTemplate></asp:UpdatePanel>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlArticleImageSettingsSource.ClientID %>" data-hf="<%= hfArticleImageSettingsSourceState.ClientID %>" onclick="lvnToggle(this)">Article images</h3>
    <asp:HiddenField ID="hfArticleImageSettingsSourceState" runat="server" />
    <asp:Panel ID="pnlArticleImageSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblArticleImageSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblArticleImageSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlArticleImageSettingsSourceTable" runat="server">
            <table>
                <tr><td>JPEG quality</td><td><asp:TextBox ID="tbJpegThumbnailQuality" runat="server" /> <asp:RequiredFieldValidator ID="rfvMainImageWidth1" runat="server" ControlToValidate="tbJpegThumbnailQuality" ErrorMessage="Enter the JPEG quality." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvJpegQuality" runat="server" ControlToValidate="tbJpegThumbnailQuality" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage="Enter a whole number from 0 to 100." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Crop and resize</td><td><asp:RadioButtonList ID="rblCropResizeMode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="true">Crop to the size</asp:ListItem><asp:ListItem Value="1">Resize to fit the size</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>Thumbnail width</td><td><asp:TextBox ID="tbImageThumbWidth" runat="server" /> <asp:RequiredFieldValidator ID="rfvRhumbImageWidth" runat="server" ControlToValidate="tbImageThumbWidth" ErrorMessage="Enter the thumbnail width." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Thumbnail height</td><td><asp:TextBox ID="tbImageThumbHeight" runat="server" /> <asp:RequiredFieldValidator ID="rfvThumbImageHeight" runat="server" ControlToValidate="tbImageThumbHeight" ErrorMessage="Enter the thumbnail height." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Thumbnail images</td><td><asp:RadioButtonList ID="rblArticleListImageResizeMethod" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="shrink" Selected="true">Shrink only</asp:ListItem><asp:ListItem Value="expand">Shrink and enlarge</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>Main image width</td><td><asp:TextBox ID="tbMainImageWidth" runat="server" /> <asp:RequiredFieldValidator ID="rfvMainImageWidth" runat="server" ControlToValidate="tbMainImageWidth" ErrorMessage="Enter the main image width." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Main image height</td><td><asp:TextBox ID="tbMainImageHeight" runat="server" /> <asp:RequiredFieldValidator ID="rfvMainImageWidth0" runat="server" ControlToValidate="tbMainImageHeight" ErrorMessage="Enter the main image height." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Main images</td><td><asp:RadioButtonList ID="rblArticleDetailsImageResizeMethod" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="shrink" Selected="true">Shrink only</asp:ListItem><asp:ListItem Value="expand">Shrink and enlarge</asp:ListItem></asp:RadioButtonList></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlImageUploadSettingsSource.ClientID %>" data-hf="<%= hfImageUploadSettingsSourceState.ClientID %>" onclick="lvnToggle(this)">Image upload</h3>
    <asp:HiddenField ID="hfImageUploadSettingsSourceState" runat="server" />
    <asp:Panel ID="pnlImageUploadSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblImageUploadSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblImageUploadSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlImageUploadSettingsSourceTable" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbUploadImageResize" runat="server" Text="Resize uploaded images" /></td></tr>
                <tr><td>Width</td><td><asp:TextBox ID="tbUploadImageWidth" runat="server" /></td></tr>
                <tr><td>Height</td><td><asp:TextBox ID="tbUploadImageHeight" runat="server" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlLanraVexGalleyIntegrationSettingsSource.ClientID %>" data-hf="<%= hfLanraVexGalleyIntegrationSettingsSourceState.ClientID %>" onclick="lvnToggle(this)"><%= Gallery %></h3>
    <asp:HiddenField ID="hfLanraVexGalleyIntegrationSettingsSourceState" runat="server" />
    <asp:Panel ID="pnlLanraVexGalleyIntegrationSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblLanraVexGalleyIntegrationSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlLanraVexGalleyIntegrationSettingsSourceTable" runat="server">
            <p><asp:Label ID="lblGalleryInstalled" runat="server" /></p>
            <asp:Panel ID="pnlIntegratedGallery" runat="server">
                <asp:UpdatePanel ID="upGallerySettings" runat="server" OnUnload="UpdatePanel_Unload"><ContentTemplate>
                    <asp:UpdateProgress ID="uppGallerySettings" runat="server" AssociatedUpdatePanelID="upGallerySettings"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
                    <table>
                        <tr><td colspan="2"><asp:CheckBox ID="cbEnableGalleryIntegraton" runat="server" Text="Enable the gallery in articles" /></td></tr>
                        <tr><td colspan="2"><asp:CheckBox ID="cbUseGalleryDefaultSettings" runat="server" Text="Use the gallery's default settings" /></td></tr>
                        <tr><td>Gallery type</td><td><asp:DropDownList ID="ddlGalleryDisplayType" runat="server" OnSelectedIndexChanged="ddlGalleryDisplayType_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="GalleryThumbnails">Chameleon gallery</asp:ListItem><asp:ListItem Value="GalleryFull">Lightbox gallery</asp:ListItem><asp:ListItem Value="GalleryAlbum">Gallery album</asp:ListItem><asp:ListItem Value="GalleryFlash">Audio gallery</asp:ListItem><asp:ListItem Value="GalleryBandicy">Video gallery</asp:ListItem></asp:DropDownList></td></tr>
                    </table>
                    <table id="tblCommonGallerySettings" runat="server">
                        <tr><td>Gallery position</td><td><asp:DropDownList ID="ddlGalleryPosition" runat="server"><asp:ListItem Value="top">Above the article text</asp:ListItem><asp:ListItem Value="bottom">Below the article text</asp:ListItem></asp:DropDownList></td></tr>
                        <tr id="trFixedResponsiveLayoutTypeSelect" runat="server"><td>Layout</td><td><asp:RadioButtonList ID="rblFixedResponsiveLayoutTypeSelect" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblFixedResponsiveLayoutTypeSelect_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="fixed" Selected="true">Fixed width</asp:ListItem><asp:ListItem Value="fluid">Responsive</asp:ListItem></asp:RadioButtonList></td></tr>
                    </table>
                    <table>
                        <tr id="trGalleryLightboxSelection" runat="server"><td>Clicking an image</td><td><lvn:ItemStateRadioButtonList ID="rblGalleryLightbox" runat="server"><asp:ListItem Value="0" Selected="true">Does nothing</asp:ListItem><asp:ListItem Value="1">Opens the standard lightbox</asp:ListItem><asp:ListItem Value="2">Opens the gallery lightbox</asp:ListItem><asp:ListItem Value="3" Enabled="false">Opens the linked gallery</asp:ListItem><asp:ListItem Value="4" Enabled="false">Opens the album lightbox</asp:ListItem></lvn:ItemStateRadioButtonList></td></tr>
                    </table>
                    <asp:Panel ID="pnlChameleonGallery" runat="server">
                        <table>
                            <tr><td>Gallery width</td><td><asp:TextBox ID="tbxGalleryWidth" runat="server" Text="750" /> <asp:Label ID="lblChamMainPanelWidthType" runat="server" Text="%" Visible="false" /> <asp:RequiredFieldValidator ID="rfvChameleonRhumbImageWidth" runat="server" ControlToValidate="tbxGalleryWidth" ErrorMessage="Enter the gallery width." Display="Dynamic" CssClass="normalRed" /> <asp:CompareValidator ID="cvLightBoxGalleryNumberOfItems" runat="server" ControlToValidate="tbxGalleryWidth" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a whole number." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvChameleonWidthPerct" runat="server" ControlToValidate="tbxGalleryWidth" Enabled="false" Visible="false" Type="Integer" MinimumValue="1" MaximumValue="100" ErrorMessage="Enter a percentage from 1 to 100." Display="Dynamic" CssClass="normalRed" /></td></tr>
                            <tr><td>Gallery height</td><td><asp:TextBox ID="tbxGalleryHeight" runat="server" Text="500" /> <asp:DropDownList ID="ddlChameleonGalleryHeightType" runat="server" Visible="false" OnSelectedIndexChanged="ddlChameleonGalleryHeightType_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="-1">Pixels</asp:ListItem><asp:ListItem Value="0">Percent of the gallery width</asp:ListItem><asp:ListItem Value="1">Percent of the window height</asp:ListItem></asp:DropDownList> <asp:RequiredFieldValidator ID="rfvGalleryHeight" runat="server" ControlToValidate="tbxGalleryHeight" ErrorMessage="Enter the gallery height." Display="Dynamic" CssClass="normalRed" /> <asp:CompareValidator ID="cvtbxGalleryHeight" runat="server" ControlToValidate="tbxGalleryHeight" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a whole number." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvtbxGalleryHeight" runat="server" ControlToValidate="tbxGalleryHeight" Type="Integer" MinimumValue="1" MaximumValue="100" Enabled="false" ErrorMessage="Enter a percentage from 1 to 100." Display="Dynamic" CssClass="normalRed" /></td></tr>
                            <tr id="trChameleonResponsiveMainImageWidth" runat="server" Visible="false"><td>Main image width</td><td><asp:TextBox ID="tbxChameleonResponsiveMainImageWidth" runat="server" Text="620" /> <asp:Label ID="lblChameleonResponsiveMainImageWidthPX" runat="server" Text="px" /> <asp:RequiredFieldValidator ID="rfvtbxChameleonResponsiveMainImageWidth" runat="server" ControlToValidate="tbxChameleonResponsiveMainImageWidth" ErrorMessage="Enter the main image width." Display="Dynamic" CssClass="normalRed" /> <asp:CompareValidator ID="cvChameleonResponsiveMainImageWidth" runat="server" ControlToValidate="tbxChameleonResponsiveMainImageWidth" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a whole number." Display="Dynamic" CssClass="normalRed" /></td></tr>
                            <tr id="trChameleonResponsiveMainImageHeight" runat="server" Visible="false"><td>Main image height</td><td><asp:TextBox ID="tbxChameleonResponsiveMainImageHeight" runat="server" Text="500" /> <asp:Label ID="lblChameleonResponsiveMainImageHeightPX" runat="server" Text="px" /> <asp:RequiredFieldValidator ID="rfvtbxChameleonResponsiveMainImageHeight" runat="server" ControlToValidate="tbxChameleonResponsiveMainImageHeight" ErrorMessage="Enter the main image height." Display="Dynamic" CssClass="normalRed" /> <asp:CompareValidator ID="cvChameleonResponsiveMainImageHeight" runat="server" ControlToValidate="tbxChameleonResponsiveMainImageHeight" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a whole number." Display="Dynamic" CssClass="normalRed" /></td></tr>
                            <tr><td>JPEG quality</td><td><asp:TextBox ID="tbChameleonJpegQuality" runat="server" Text="80" /> <asp:RequiredFieldValidator ID="rfvChameleonJpegQuality" runat="server" ControlToValidate="tbChameleonJpegQuality" ErrorMessage="Enter the JPEG quality." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvChameleonJpegQuality" runat="server" ControlToValidate="tbChameleonJpegQuality" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage="Enter a whole number from 0 to 100." Display="Dynamic" CssClass="normalRed" /></td></tr>
                            <tr><td>Main image resizing</td><td><asp:RadioButtonList ID="rblChameleonResizeMethod" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Crop" Selected="true">Crop</asp:ListItem><asp:ListItem Value="Shrink">Shrink to fit</asp:ListItem></asp:RadioButtonList></td></tr>
                            <tr><td>Layout</td><td><asp:DropDownList ID="ddlChameleonLayout" runat="server"><asp:ListItem Value="lightThemeFull">Light, full width</asp:ListItem></asp:DropDownList></td></tr>
                            <tr><td>Theme</td><td><asp:DropDownList ID="ddlChameleonGalleryThemeSelect" runat="server" OnSelectedIndexChanged="ddlChameleonGalleryThemeSelect_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
                            <tr><td>Theme style</td><td><asp:DropDownList ID="ddlChameleonGalleryThemeSelectStyling" runat="server" DataTextField="Text" DataValueField="Value" /></td></tr>
                            <tr id="trChameleonShowLinkToGravityGallery" runat="server" Visible="false"><td colspan="2"><asp:CheckBox ID="cbChameleonOpenDetailsInGravityGallery" runat="server" Text="Open the details in a gallery module" OnCheckedChanged="cbChameleonOpenDetailsInGravityGallery_CheckedChanged" AutoPostBack="true" /></td></tr>
                            <tr id="trChameleonGravityGalleryInstances" runat="server" Visible="false"><td>Gallery module</td><td><asp:DropDownList ID="ddlChameleonGravityGalleryInstances" runat="server"><asp:ListItem Value="-1">Choose a gallery module</asp:ListItem></asp:DropDownList> <asp:RequiredFieldValidator ID="rfvChameleonGravityGalleryInstances" runat="server" ControlToValidate="ddlChameleonGravityGalleryInstances" InitialValue="-1" Enabled="false" ErrorMessage="Choose a gallery module." Display="Dynamic" CssClass="normalRed" /></td></tr>
                        </table>
                    </asp:Panel>
                    <asp:Panel ID="pnlLightboxGallery" runat="server" Visible="false">
                        <table>
                            <tr><td>Theme</td><td><asp:DropDownList ID="ddlGalleryTheme" runat="server" /></td></tr>
                            <tr><td>Thumbnail width</td><td><asp:TextBox ID="tbGalleryThumbWidth" runat="server" /></td></tr>
                            <tr><td>Thumbnail height</td><td><asp:TextBox ID="tbGalleryThumbHeight" runat="server" /></td></tr>
                            <tr id="trGalleryJpegQuality" runat="server"><td>JPEG quality</td><td><asp:TextBox ID="tbGalleryJpegQuality" runat="server" Text="80" /> <asp:RequiredFieldValidator ID="rfvGalleryJpegQuality" runat="server" ControlToValidate="tbGalleryJpegQuality" ErrorMessage="Enter the JPEG quality." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvGalleryJpegQuality" runat="server" ControlToValidate="tbGalleryJpegQuality" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage="Enter a whole number from 0 to 100." Display="Dynamic" CssClass="normalRed" /></td></tr>
                            <tr><td>Items per page</td><td><asp:TextBox ID="tbGalleryItemsPerPage" runat="server" /></td></tr>
                            <tr><td>Number of columns</td><td><asp:TextBox ID="tbGalleryNuberOfColumns" runat="server" /></td></tr>
                            <tr id="trLightboxGalleryResizeMethod" runat="server"><td>Thumbnail resizing</td><td><asp:RadioButtonList ID="rblLightboxGalleryResizeMethod" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Crop" Selected="true">Crop</asp:ListItem><asp:ListItem Value="Shrink">Shrink to fit</asp:ListItem></asp:RadioButtonList></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbItemTitle" runat="server" Text="Show item titles" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbGIItemDescription" runat="server" Text="Show item descriptions" /></td></tr>
                            <tr id="trDisplayItemTitleLightBox" runat="server"><td colspan="2"><asp:CheckBox ID="cbGIDisplayItemTitleLightBox" runat="server" Text="Show titles in the lightbox" /></td></tr>
                            <tr id="trDisplayItemDescriptionLightBox" runat="server"><td colspan="2"><asp:CheckBox ID="cbGIDisplayItemDescriptionLightBox" runat="server" Text="Show descriptions in the lightbox" /></td></tr>
                        </table>
                    </asp:Panel>
                    <asp:Panel ID="pnlGravityGallerySettings" runat="server" Visible="false" Enabled="false">
                        <table>
                            <tr><td>Thumbnail width</td><td><asp:TextBox ID="tbGravityGalleryThumbnailWidth" runat="server" /></td></tr>
                            <tr><td>Thumbnail height</td><td><asp:TextBox ID="tbGravityGalleryThumbnailHeight" runat="server" /></td></tr>
                            <tr><td>JPEG quality</td><td><asp:TextBox ID="tbGravityGalleryJpegQuality" runat="server" Text="80" /> <asp:RequiredFieldValidator ID="rfvGravityGalleryJpegQuality" runat="server" ControlToValidate="tbGravityGalleryJpegQuality" ErrorMessage="Enter the JPEG quality." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvGravityGalleryJpegQuality" runat="server" ControlToValidate="tbGravityGalleryJpegQuality" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage="Enter a whole number from 0 to 100." Display="Dynamic" CssClass="normalRed" /></td></tr>
                            <tr><td>Items per page</td><td><asp:TextBox ID="tbGravityGalleryItemsPerPage" runat="server" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbGravityGalleryEnablePagination" runat="server" Text="Enable paging" /></td></tr>
                            <tr><td>Thumbnail resizing</td><td><asp:RadioButtonList ID="rblGravityGalleryResizeMethod" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="true">Crop</asp:ListItem><asp:ListItem Value="0">Shrink to fit</asp:ListItem></asp:RadioButtonList></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbGravityGalleryDisplayTitle" runat="server" Text="Show titles" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbGravityGalleryDisplayDescription" runat="server" Text="Show descriptions" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbGravityGalleryDisplayTitleInLightbox" runat="server" Text="Show titles in the lightbox" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbGravityGalleryDisplayDescriptionInLightbox" runat="server" Text="Show descriptions in the lightbox" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbShowLinkToGravityGallery" runat="server" Text="Link to a gallery module" OnCheckedChanged="cbShowLinkToGravityGallery_CheckedChanged" AutoPostBack="true" /></td></tr>
                            <tr id="trGravityGalleryInstances" runat="server" Visible="false"><td>Gallery module</td><td><asp:DropDownList ID="ddlGravityGalleryInstances" runat="server"><asp:ListItem Value="-1">Choose a gallery module</asp:ListItem></asp:DropDownList> <asp:RequiredFieldValidator ID="rfvGravityGalleryInstances" runat="server" ControlToValidate="ddlGravityGalleryInstances" InitialValue="-1" Enabled="false" ErrorMessage="Choose a gallery module." Display="Dynamic" CssClass="normalRed" /></td></tr>
                        </table>
                    </asp:Panel>
                    <table>
                        <tr><td colspan="2"><asp:CheckBox ID="cbUserCanSeeOnlyTheirGalleries" runat="server" Text="Authors see only their own galleries" /></td></tr>
                        <tr><td colspan="2"><asp:CheckBox ID="cbUserCanOnlySeeTheirOwnImages" runat="server" Text="Authors see only their own images" /></td></tr>
                        <tr><td>Gallery category for news</td><td><asp:DropDownList ID="ddlNewsGalleryCategorySettings" runat="server" /> <asp:RequiredFieldValidator ID="rfvNewsGalleryCategorySettings" runat="server" ControlToValidate="ddlNewsGalleryCategorySettings" ErrorMessage="Choose a gallery category." Display="Dynamic" CssClass="normalRed" /></td></tr>
                    </table>
                </ContentTemplate></asp:UpdatePanel>
            </asp:Panel>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlImageInPostSettingsSource.ClientID %>" data-hf="<%= hfImageInPostSettingsSourceState.ClientID %>" onclick="lvnToggle(this)">Editing and publishing</h3>
    <asp:HiddenField ID="hfImageInPostSettingsSourceState" runat="server" />
    <asp:Panel ID="pnlImageInPostSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblImageInPostSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblImageInPostSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlImageInPostSettingsSourceTable" runat="server">
            <asp:UpdatePanel ID="UpdatePanel1" runat="server" OnUnload="UpdatePanel_Unload"><ContentTemplate>
                <table>
                    <tr><td>Text editor</td><td><asp:RadioButtonList ID="rblTextEditorType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblTextEditorType_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0" Selected="true">Plain text box</asp:ListItem><asp:ListItem Value="1">Text box with limits</asp:ListItem></asp:RadioButtonList></td></tr>
                    <tr id="trTextEditorMaxChar" runat="server" Visible="false"><td>Maximum characters</td><td><asp:TextBox ID="tbxTextEditorMaxChar" runat="server" /></td></tr>
                    <tr id="trTextEditorArticleMaxChar" runat="server" Visible="false"><td>Maximum characters of the article text</td><td><asp:TextBox ID="tbxTextEditorArticleMaxChar" runat="server" /></td></tr>
                    <tr><td>New articles are</td><td><asp:RadioButtonList ID="rblDirectPublishDefaultState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="true">Published</asp:ListItem><asp:ListItem Value="1">Not published</asp:ListItem></asp:RadioButtonList></td></tr>
                </table>
            </ContentTemplate></asp:UpdatePanel>
            <table>
                <tr><td>Image token width</td><td><asp:TextBox ID="tbTokenWidth" runat="server" /></td></tr>
                <tr><td>Image token height</td><td><asp:TextBox ID="tbTokenHeight" runat="server" /></td></tr>
                <tr><td>Image token resizing</td><td><asp:RadioButtonList ID="rblTokenImageResizeMethod" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="true">Resize</asp:ListItem><asp:ListItem Value="2">Crop</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>Image token position</td><td><asp:RadioButtonList ID="rblCSSClassPosition" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="left" Selected="true">Left</asp:ListItem><asp:ListItem Value="right">Right</asp:ListItem><asp:ListItem Value="center">Centre</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbTokenLighbox" runat="server" Text="Open image tokens in a lightbox" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbTokenTitle" runat="server" Text="Show the image title" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbTokenDescription" runat="server" Text="Show the image description" /></td></tr>
            </table>
            <asp:UpdatePanel ID="upPublishExpireDateSettings" runat="server" OnUnload="UpdatePanel_Unload"><ContentTemplate>
                <asp:UpdateProgress ID="uppPublishExpireDateSettings" runat="server" AssociatedUpdatePanelID="upPublishExpireDateSettings"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
                <table>
                    <tr><td>Publish date</td><td>
                        <asp:DropDownList ID="ddlPublishDateSettings" runat="server" OnSelectedIndexChanged="ddlPublishDateSettings_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">When the article is saved</asp:ListItem><asp:ListItem Value="1">On a fixed date and time</asp:ListItem><asp:ListItem Value="2">Today at a time of day</asp:ListItem></asp:DropDownList>
                        <asp:Panel ID="pnlDesiredPublishDate" runat="server" Visible="false">Date (<%= dateFormat %>): <asp:TextBox ID="tbxPublishDate" runat="server" /> <asp:RequiredFieldValidator ID="rfvPublishDate" runat="server" ControlToValidate="tbxPublishDate" ErrorMessage="Enter the publish date." Display="Dynamic" CssClass="normalRed" /> <asp:Label ID="lblPubDateError" runat="server" Visible="false" CssClass="normalRed" Text="The publish date is not a valid date." /></asp:Panel>
                        <asp:Panel ID="pnlDesiredPublishTime" runat="server" Visible="false">Time (h:mm): <asp:TextBox ID="tbxPublishTime" runat="server" /> <asp:RequiredFieldValidator ID="rfvPublishTime" runat="server" ControlToValidate="tbxPublishTime" ErrorMessage="Enter the publish time." Display="Dynamic" CssClass="normalRed" /> <asp:RegularExpressionValidator ID="revPublishTime" runat="server" ControlToValidate="tbxPublishTime" ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$" ErrorMessage="Enter the time as h:mm." Display="Dynamic" CssClass="normalRed" /></asp:Panel>
                    </td></tr>
                    <tr><td>Expiry date</td><td>
                        <asp:DropDownList ID="ddlExpireDateSettings" runat="server" OnSelectedIndexChanged="ddlExpireDateSettings_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">A number of days after publishing</asp:ListItem><asp:ListItem Value="4">On a fixed date and time</asp:ListItem></asp:DropDownList>
                        <asp:Panel ID="pnlExpireDateDaysToAdd" runat="server">Days: <asp:TextBox ID="tbxExpireDateDaysToAdd" runat="server" /> <asp:RequiredFieldValidator ID="rfvExpireDateDaysToAdd" runat="server" ControlToValidate="tbxExpireDateDaysToAdd" ErrorMessage="Enter the number of days." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvExpireDateDaysToAdd" runat="server" ControlToValidate="tbxExpireDateDaysToAdd" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="Enter a whole number from 0 to 100000." Display="Dynamic" CssClass="normalRed" /></asp:Panel>
                        <asp:Panel ID="pnlDesiredExpireDate" runat="server" Visible="false">Date (<%= dateFormat %>): <asp:TextBox ID="tbxExpireDate" runat="server" /> <asp:RequiredFieldValidator ID="rfvPublishExpireDate" runat="server" ControlToValidate="tbxExpireDate" ErrorMessage="Enter the expiry date." Display="Dynamic" CssClass="normalRed" /> <asp:Label ID="lblExpireDateError" runat="server" Visible="false" CssClass="normalRed" Text="The expiry date is not a valid date." /></asp:Panel>
                        <asp:Panel ID="pnlDesiredExpireTime" runat="server" Visible="false">Time (h:mm): <asp:TextBox ID="tbxExpireTime" runat="server" /> <asp:RequiredFieldValidator ID="rfvPublishExpireTime" runat="server" ControlToValidate="tbxExpireTime" ErrorMessage="Enter the expiry time." Display="Dynamic" CssClass="normalRed" /> <asp:RegularExpressionValidator ID="revPublishExpireTime" runat="server" ControlToValidate="tbxExpireTime" ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$" ErrorMessage="Enter the time as h:mm." Display="Dynamic" CssClass="normalRed" /></asp:Panel>
                    </td></tr>
                    <tr><td colspan="2"><asp:Label ID="lblPublishExpireDateInfo" runat="server" Visible="false" CssClass="normalRed" /></td></tr>
                </table>
            </ContentTemplate></asp:UpdatePanel>
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbCategoriesSelectionExpanded" runat="server" Text="Show the category selection expanded" /></td></tr>
                <tr><td>Event form opens</td><td><asp:RadioButtonList ID="rblEventsAddEditFormDefault" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="true">As an article</asp:ListItem><asp:ListItem Value="1">As an event</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAutomaticallySetMainArticleImage" runat="server" Text="Set the main article image automatically" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAutomaticallyDisplayGalleryInArticle" runat="server" Text="Show the gallery in the article automatically" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbDisplayMainArticleImageInGallery" runat="server" Text="Leave the main article image out of the gallery" /></td></tr>
                <tr><td>Gallery order</td><td><asp:DropDownList ID="ddlGalleryOrderBy" runat="server"><asp:ListItem Value="0">Oldest first</asp:ListItem><asp:ListItem Value="1">Newest first</asp:ListItem></asp:DropDownList></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlCommentSettings.ClientID %>" data-hf="<%= hfCommentSettingsState.ClientID %>" onclick="lvnToggle(this)">Comments</h3>
    <asp:HiddenField ID="hfCommentSettingsState" runat="server" />
    <asp:Panel ID="pnlCommentSettings" runat="server">
        <asp:RadioButtonList ID="rblCommentSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblCommentSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlCommentsSettingsTable" runat="server">
            <asp:UpdatePanel ID="upCommentsSettings" runat="server" OnUnload="UpdatePanel_Unload"><ContentTemplate>
                <asp:UpdateProgress ID="uppCommentsSettings" runat="server" AssociatedUpdatePanelID="upCommentsSettings"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
                <table>
                    <tr><td>Comments</td><td><asp:RadioButtonList ID="rblCommentsSettings" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblCommentsSettings_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="fbcomments">Comments on</asp:ListItem><asp:ListItem Value="writtencomments">Show written comments only</asp:ListItem><asp:ListItem Value="noncomments" Selected="true">No comments</asp:ListItem></asp:RadioButtonList></td></tr>
                    <tr><td>Comments from</td><td><lvn:ItemStateRadioButtonList ID="rblCommensSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblCommensSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="Standard" Selected="true">This site</asp:ListItem><asp:ListItem Value="FaceBook">Facebook</asp:ListItem><asp:ListItem Value="Disqus">Disqus</asp:ListItem><asp:ListItem Value="SimpleForum" Enabled="false">Forum</asp:ListItem></lvn:ItemStateRadioButtonList></td></tr>
                </table>
                <asp:Panel ID="pnlFacebookCommentsOptions" runat="server" Visible="false">
                    <table>
                        <tr><td>Facebook app id</td><td><asp:TextBox ID="tbFacebookAppID" runat="server" /></td></tr>
                        <tr><td>Facebook user id</td><td><asp:TextBox ID="tbFacebookUserID" runat="server" /></td></tr>
                        <tr><td>Number of comments</td><td><asp:TextBox ID="tbFacebookNumberOfComments" runat="server" /></td></tr>
                        <tr><td>Colour scheme</td><td><asp:DropDownList ID="ddlFacebookCommentsTheme" runat="server"><asp:ListItem Value="light">Light</asp:ListItem><asp:ListItem Value="dark">Dark</asp:ListItem></asp:DropDownList></td></tr>
                    </table>
                </asp:Panel>
                <asp:Panel ID="pnlDisqUSCommentsOptions" runat="server" Visible="false">
                    <table>
                        <tr><td>Disqus id</td><td><asp:TextBox ID="tbDisqusID" runat="server" /></td></tr>
                        <tr><td colspan="2"><asp:CheckBox ID="cbDisqusOnline" runat="server" Text="Disqus is online" /></td></tr>
                    </table>
                </asp:Panel>
                <asp:Panel ID="pnlSimpleForumCommentsOptions" runat="server" Visible="false">
                    <table>
                        <tr><td>Forum module for topic details</td><td><asp:DropDownList ID="ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails" runat="server" /></td></tr>
                        <tr><td>Default forum category</td><td><asp:DropDownList ID="ddlSimpleForumDefaultCategory" runat="server" /></td></tr>
                        <tr><td colspan="2"><asp:CheckBox ID="cbSimpleForumModuleModulesByCategory" runat="server" Text="Choose forum categories per news category" /></td></tr>
                    </table>
                    <div id="divForumInstanesSelection" runat="server"><asp:PlaceHolder ID="phDinamicTreeViewForum" runat="server" /></div>
                </asp:Panel>
                <asp:Panel ID="pnlStandardComentsOptions" runat="server">
                    <asp:Panel ID="pnlStandardEnabledComments" runat="server" Visible="false">
                        <table>
                            <tr><td colspan="2"><asp:CheckBox ID="cbEnableCAPTCHA" runat="server" Text="Ask for a CAPTCHA" /> <asp:HyperLink ID="hlCommentsEnableCaptcha" runat="server" Visible="false" Text="Enter the reCAPTCHA keys in the general settings" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbModerateComments" runat="server" Text="Approve comments before they are shown" /></td></tr>
                        </table>
                    </asp:Panel>
                    <asp:Panel ID="pnlStandardGroupSettings" runat="server">
                        <table>
                            <tr><td colspan="2"><asp:CheckBox ID="cbShowCommentsRating" runat="server" Text="Allow comment rating" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbShowThreadedComments" runat="server" Text="Show threaded comments" /></td></tr>
                            <tr><td colspan="2"><asp:CheckBox ID="cbShowCommentsFromAllPortals" runat="server" Text="Show comments from all portals" /></td></tr>
                            <tr id="trCommentsAvatarSelection" runat="server"><td>Avatars</td><td><asp:RadioButtonList ID="rblCommentsAvatarSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Gravatar" Selected="true">Gravatar</asp:ListItem><asp:ListItem Value="Profile">User profile photo</asp:ListItem></asp:RadioButtonList></td></tr>
                        </table>
                    </asp:Panel>
                </asp:Panel>
                <asp:Panel ID="pnlCommentsOptions" runat="server" Visible="false">
                    <table>
                        <tr><td colspan="2"><asp:CheckBox ID="cbAllowArticleComments" runat="server" Text="Allow comments per article" /></td></tr>
                        <tr><td colspan="2"><asp:CheckBox ID="cbShowCommentsGDPRComplianceAgreement" runat="server" Text="Ask commenters to agree to the privacy terms" /></td></tr>
                        <tr><td>Order of comments</td><td><asp:RadioButtonList ID="rblCommentsSortingOrder" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="true">Newest first</asp:ListItem><asp:ListItem Value="1">Oldest first</asp:ListItem></asp:RadioButtonList></td></tr>
                        <tr><td>Comments per page</td><td><asp:TextBox ID="tbCommentsPageSize" runat="server" /> <asp:RequiredFieldValidator ID="rfvCommentsPageSize" runat="server" ControlToValidate="tbCommentsPageSize" ErrorMessage="Enter the number of comments per page." Display="Dynamic" CssClass="normalRed" /> <asp:CompareValidator ID="cvCommentsPageSize" runat="server" ControlToValidate="tbCommentsPageSize" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a whole number." Display="Dynamic" CssClass="normalRed" /></td></tr>
                    </table>
                </asp:Panel>
            </ContentTemplate></asp:UpdatePanel>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlPaidContentSettings.ClientID %>" data-hf="<%= hfPaidContentSettingsState.ClientID %>" onclick="lvnToggle(this)">Paid content</h3>
    <asp:HiddenField ID="hfPaidContentSettingsState" runat="server" />
    <asp:Panel ID="pnlPaidContentSettings" runat="server">
        <asp:RadioButtonList ID="rblPaidContentSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblPaidContentSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlPaidContentSettingsSourceTable" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnablePaidContent" runat="server" Text="Enable paid content" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbShowCommentsOnPaidContent" runat="server" Text="Show comments on paid content" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbShowImageGalleriesOnPaidContent" runat="server" Text="Show galleries on paid content" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlRelatedPrintRSSSetingsSource.ClientID %>" data-hf="<%= hfRelatedPrintRSSSetingsSourceState.ClientID %>" onclick="lvnToggle(this)"><%= Releatedarticles %> / <%= RSS %></h3>
    <asp:HiddenField ID="hfRelatedPrintRSSSetingsSourceState" runat="server" />
    <asp:Panel ID="pnlRelatedPrintRSSSetingsSource" runat="server">
        <asp:RadioButtonList ID="rblRelatedPrintRSSSetingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblRelatedPrintRSSSetingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlRelatedPrintRSSSetingsSourceTable" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableRelatedArticles" runat="server" Text="Show related articles" /></td></tr>
                <tr><td>Number of related articles</td><td><asp:TextBox ID="tbNumOfRelatedArticles" runat="server" /></td></tr>
                <tr><td>Order of related articles</td><td><asp:DropDownList ID="ddlRelatedArticlesSorting" runat="server"><asp:ListItem Value="PublishDate_Desc">Newest first</asp:ListItem><asp:ListItem Value="PublishDate">Oldest first</asp:ListItem><asp:ListItem Value="Title">By title</asp:ListItem><asp:ListItem Value="Random">Random</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td>Related by</td><td><asp:RadioButtonList ID="rblFilterRelatedArticles" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="true">Categories</asp:ListItem><asp:ListItem Value="1">Tags</asp:ListItem><asp:ListItem Value="2">Categories and tags</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td><%= RSS %></td><td><asp:HyperLink ID="hlRSSLink" runat="server" Target="_blank" /></td></tr>
                <tr><td>Site address in the feed</td><td><asp:TextBox ID="tbRSSUrl" runat="server" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbRSSShowArticleImages" runat="server" Text="Add the article image to the feed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbRSSSInsertImageIntoSummary" runat="server" Text="Put the image into the summary" /></td></tr>
                <tr><td>Number of articles in the feed</td><td><asp:TextBox ID="tbRSSNumberOfArticles" runat="server" /> <asp:RequiredFieldValidator ID="rfvRSSNumberOfArticles" runat="server" ControlToValidate="tbRSSNumberOfArticles" ErrorMessage="Enter the number of articles." Display="Dynamic" CssClass="normalRed" /> <asp:RangeValidator ID="rvRSSNumberOfArticles" runat="server" ControlToValidate="tbRSSNumberOfArticles" Type="Integer" MinimumValue="0" MaximumValue="1000" ErrorMessage="Enter a whole number from 0 to 1000." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Characters per feed item</td><td><asp:TextBox ID="tbRSSNumberOfCharactersInRSS" runat="server" /> <asp:RequiredFieldValidator ID="rfvRSSNumberOfCharacters" runat="server" ControlToValidate="tbRSSNumberOfCharactersInRSS" ErrorMessage="Enter the number of characters." Display="Dynamic" CssClass="normalRed" /> <asp:CompareValidator ID="cvRSSNumberOfCharactersInRSS" runat="server" ControlToValidate="tbRSSNumberOfCharactersInRSS" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a whole number." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbRSSShowLink" runat="server" Text="Show the feed link" /></td></tr>
                <tr><td>Feed item text</td><td><asp:RadioButtonList ID="rblRssArticleDetailsData" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Summary" Selected="true">Summary</asp:ListItem><asp:ListItem Value="Text">Article text</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbStripRSSHtml" runat="server" Text="Remove HTML from the feed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAddFacebookInstantArticleInRss" runat="server" Text="Add Facebook instant articles to the feed" /></td></tr>
                <tr><td><%= ArticleSitemap %></td><td><asp:HyperLink ID="hlArticleSitemap" runat="server" Target="_blank" /></td></tr>
                <tr><td><%= GoogleNewsArticleSitemap %></td><td><asp:HyperLink ID="hlGoogleNewsArticleSiteMap" runat="server" Target="_blank" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlContentFormationSettingsSource.ClientID %>" data-hf="<%= hfContentFormationSettingsSourceState.ClientID %>" onclick="lvnToggle(this)">Content limits</h3>
    <asp:HiddenField ID="hfContentFormationSettingsSourceState" runat="server" />
    <asp:Panel ID="pnlContentFormationSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblContentFormationSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblContentFormationSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlContentFormationSettingsSourceTable" runat="server">
            <table>
                <tr><td>Title characters</td><td><asp:TextBox ID="tbLimitTitle" runat="server" /> <asp:RequiredFieldValidator ID="rfvTitleLImit" runat="server" ControlToValidate="tbLimitTitle" ErrorMessage="Enter the title limit." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Subtitle characters</td><td><asp:TextBox ID="tbLimitSubTitle" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbLimitSubTitle" ErrorMessage="Enter the subtitle limit." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Summary characters</td><td><asp:TextBox ID="tbLimitSummary" runat="server" /> <asp:RequiredFieldValidator ID="rfvSummaryLimit" runat="server" ControlToValidate="tbLimitSummary" ErrorMessage="Enter the summary limit." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td>Article text characters</td><td><asp:TextBox ID="tbArticleLimit" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbArticleLimit" ErrorMessage="Enter the article limit." Display="Dynamic" CssClass="normalRed" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlDNNSearchIntegrationMain.ClientID %>" data-hf="<%= hfDNNSearchIntegrationState.ClientID %>" onclick="lvnToggle(this)">Site search</h3>
    <asp:HiddenField ID="hfDNNSearchIntegrationState" runat="server" />
    <asp:Panel ID="pnlDNNSearchIntegrationMain" runat="server">
        <asp:RadioButtonList ID="rblDNNSearchIntegrationSettingsSource" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlDNNSearchIntegration" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbDNNSearchIntegration" runat="server" Text="Add articles to the site search" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbGetAlreadyIndexedContent" runat="server" Text="Index articles that were already indexed" /></td></tr>
                <tr id="rowClearSearchIndexer" runat="server"><td colspan="2"><asp:Button ID="btnClearSearchIndexer" runat="server" Text="Clear the index of this portal" CausesValidation="false" OnClick="btnClearSearchIndexer_Click" /> <span id="lblClearSearchIndexerInfo" runat="server"></span></td></tr>
                <tr id="rowClearSearchIndexerAll" runat="server"><td colspan="2"><asp:Button ID="btnClearSearchIndexerAll" runat="server" Text="Clear the index of all portals" CausesValidation="false" OnClick="btnClearSearchIndexerAll_Click" /> <span id="lblClearSearchIndexerAllInfo" runat="server"></span></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlAuthorProfilesMain.ClientID %>" data-hf="<%= hfAuthorProfilesState.ClientID %>" onclick="lvnToggle(this)">Authors</h3>
    <asp:HiddenField ID="hfAuthorProfilesState" runat="server" />
    <asp:Panel ID="pnlAuthorProfilesMain" runat="server">
        <asp:RadioButtonList ID="rblAuthorProfiles" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblAuthorProfiles_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlAuthorProfiles" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbShowAuthorProfiles" runat="server" Text="Show author profiles" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbCCEmailsForAuthors" runat="server" Text="Send a copy of author emails to" OnCheckedChanged="cbCCEmailsForAuthors_CheckedChanged" AutoPostBack="true" /> <asp:TextBox ID="tbCCEmailsForAuthors" runat="server" Visible="false" /> <asp:RequiredFieldValidator ID="rfvCCEmailsForAuthors" runat="server" ControlToValidate="tbCCEmailsForAuthors" Enabled="false" ErrorMessage="Enter at least one email address." Display="Dynamic" CssClass="normalRed" /> <asp:RegularExpressionValidator ID="revCCEmailsForAuthors" runat="server" ControlToValidate="tbCCEmailsForAuthors" Enabled="false" ValidationExpression="^\s*[^@\s,;]+@[^@\s,;]+(\s*[,;]\s*[^@\s,;]+@[^@\s,;]+)*\s*$" ErrorMessage="Enter email addresses separated by commas." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbShowAuthorGroupProfiles" runat="server" Text="Show author group profiles" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAuthorsCanEditThierProfile" runat="server" Text="Authors can edit their own profile" OnCheckedChanged="cbAuthorsCanEditThierProfile_CheckedChanged" AutoPostBack="true" /></td></tr>
                <tr id="trEOG" runat="server" Visible="false"><td colspan="2"><asp:CheckBox ID="cbAuthorsCanEditThierGroup" runat="server" Text="Authors can edit their own group" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAuthorProfileUseHtmlEditor" runat="server" Text="Use the HTML editor for profiles" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableAuthorAlias" runat="server" Text="Allow author aliases" /></td></tr>
            </table>
            <h4><%= ContactFormSettings %></h4>
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbContactEmailByArticle" runat="server" Text="Contact email per article" /></td></tr>
                <tr><td>Field</td><td>Shown</td><td>Required</td></tr>
                <tr><td>Company</td><td><asp:CheckBox ID="cbContactFormCompanyVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormCompanyRequired" runat="server" Text="" /></td></tr>
                <tr><td>Street</td><td><asp:CheckBox ID="cbContactFormStreetVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormStreetRequired" runat="server" Text="" /></td></tr>
                <tr><td>City</td><td><asp:CheckBox ID="cbContactFormCityVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormCityRequired" runat="server" Text="" /></td></tr>
                <tr><td>Region</td><td><asp:CheckBox ID="cbContactFormRegionVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormRegionRequired" runat="server" Text="" /></td></tr>
                <tr><td>Country</td><td><asp:CheckBox ID="cbContactFormCountryVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormCountryRequired" runat="server" Text="" /></td></tr>
                <tr><td>Postal code</td><td><asp:CheckBox ID="cbContactFormPostalCodeVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormPostalCodeRequired" runat="server" Text="" /></td></tr>
                <tr><td>Telephone</td><td><asp:CheckBox ID="cbContactFormTelephoneVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormTelephoneRequired" runat="server" Text="" /></td></tr>
                <tr><td>Mobile</td><td><asp:CheckBox ID="cbContactFormMobileVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormMobileRequired" runat="server" Text="" /></td></tr>
                <tr><td>Website</td><td><asp:CheckBox ID="cbContactFormWebsiteVisible" runat="server" Text="" /></td><td><asp:CheckBox ID="cbContactFormWebsiteRequired" runat="server" Text="" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbContactFormTermsAndConditionsAgreement" runat="server" Text="Ask to agree to the terms and conditions" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbContactFormEmailUseAgreement" runat="server" Text="Ask to agree to the use of the email address" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbContactFormAddArticleUrl" runat="server" Text="Add the article address to the message" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbContactFormEnableCaptcha" runat="server" Text="Ask for a CAPTCHA" /> <asp:HyperLink ID="hlContactFormEnableCaptcha" runat="server" Visible="false" Text="Enter the reCAPTCHA keys in the general settings" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbContactFormAddArticleTitleToSubject" runat="server" Text="Add the article title to the subject" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlImportedRSSArticlesMain.ClientID %>" data-hf="<%= hfImportedRSSArticlesState.ClientID %>" onclick="lvnToggle(this)">Imported RSS articles</h3>
    <asp:HiddenField ID="hfImportedRSSArticlesState" runat="server" />
    <asp:Panel ID="pnlImportedRSSArticlesMain" runat="server">
        <asp:RadioButtonList ID="rblImportedRSSArticles" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblImportedRSSArticles_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlImportedRSSArticles" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbImportedRSSASLink" runat="server" Text="Show imported articles as links" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAddLinkToOrigitalText" runat="server" Text="Add a link to the original text" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbAddCanonicalToOriginalRSSLink" runat="server" Text="Point the canonical link to the original" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbOpenRssLinksInNewWindow" runat="server" Text="Open the links in a new window" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlSocialSharingMain.ClientID %>" data-hf="<%= hfSocialSharing.ClientID %>" onclick="lvnToggle(this)">Social sharing</h3>
    <asp:HiddenField ID="hfSocialSharing" runat="server" />
    <asp:Panel ID="pnlSocialSharingMain" runat="server">
        <asp:RadioButtonList ID="rblSocialSharing" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblSocialSharing_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlNoSocialSharing" runat="server" Visible="false"><asp:Label ID="lblNoSocialSharing" runat="server" Text="Social sharing is not available." /></asp:Panel>
        <asp:Panel ID="pnlSocialSharing" runat="server">
            <table>
                <tr id="tblRowIsSocialInstance" runat="server"><td colspan="2"><asp:CheckBox ID="cbIsSocialInstance" runat="server" Text="This module shows the articles of a social group" /></td></tr>
                <tr><td colspan="2"><asp:Label ID="lblJournal" runat="server" Text="Journal" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableJournalAddArticle" runat="server" Text="Post new articles to the journal" OnCheckedChanged="cbEnableJournalAddArticle_CheckedChanged" AutoPostBack="true" /></td></tr>
                <tr><td colspan="2"><asp:CheckBoxList ID="cblJournaPostingInfo" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>Title</asp:ListItem><asp:ListItem>Subtitle</asp:ListItem><asp:ListItem>Summary</asp:ListItem><asp:ListItem>Image</asp:ListItem></asp:CheckBoxList></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableJournalAddComment" runat="server" Text="Post comments to the journal" /></td></tr>
                <tr><td>Open user journal entries in</td><td><asp:DropDownList ID="ddlOpenDetailsFromUserJurnal" runat="server" /></td></tr>
                <tr><td>Open group journal entries in</td><td><asp:DropDownList ID="ddlOpenDetailsFromGroupJurnal" runat="server" /></td></tr>
            </table>
            <table>
                <tr><td colspan="2"><asp:Label ID="lblTwitterTopInfo" runat="server" Text="Twitter" /> <%= ShowhideTwitterconnectinfo %></td></tr>
                <tr id="trSetupTwitterApp" runat="server"><td colspan="2"><asp:HyperLink ID="hlToAppiConnection" runat="server" Text="Set up the Twitter app in the general settings" /></td></tr>
                <tr id="trEnableTwitter" runat="server"><td colspan="2"><asp:CheckBox ID="cbTwitterSocialSharing" runat="server" Text="Post articles to Twitter" /></td></tr>
                <tr id="trEnableTwitterDetails" runat="server"><td>Open Twitter links in</td><td><asp:DropDownList ID="ddlOpenDetailsFromTwitter" runat="server" /></td></tr>
                <tr><td colspan="2"><asp:Label ID="lblConectedToTwitter" runat="server" /> <asp:Label ID="lblConToTwitterError" runat="server" Visible="false" CssClass="normalRed" Text="Could not connect to Twitter." /> <asp:Button ID="btnOpenTwitterConnectionWizzard" runat="server" Text="Connect to Twitter" CausesValidation="false" OnClick="btnOpenTwitterConnectionWizzard_Click" /></td></tr>
                <tr><td colspan="2"><asp:HyperLink ID="hlVisitDetailInstrictionsTwitter" runat="server" Text="How to connect" Target="_blank" /> <asp:Label ID="lblTwitterSetup" runat="server" Text="Follow the steps below." /></td></tr>
                <tr id="twitter0" runat="server" Visible="false"><td colspan="2"><asp:HyperLink ID="hlSetupTwitter" runat="server" Text="1. Authorise the app" Target="_blank" /></td></tr>
                <tr id="twitter1" runat="server" Visible="false"><td colspan="2"><asp:Label ID="lblEnterTwitterPIN" runat="server" Text="2. Enter the PIN that Twitter shows:" /></td></tr>
                <tr id="twitter2" runat="server" Visible="false"><td colspan="2"><asp:TextBox ID="tbTwitterPinCode" runat="server" /> <asp:RequiredFieldValidator ID="rfvTwitterPin" runat="server" ControlToValidate="tbTwitterPinCode" ValidationGroup="TwitterPin" ErrorMessage="Enter the PIN." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr id="twitter3" runat="server" Visible="false"><td colspan="2"><asp:Label ID="lblTwitterMessage" runat="server" /> <asp:Button ID="btnCheckTwitterPIN" runat="server" Text="3. Check the PIN" ValidationGroup="TwitterPin" OnClick="btnCheckTwitterPIN_Click" /></td></tr>
            </table>
            <asp:HiddenField ID="hfTwitterRequestToken" runat="server" />
            <asp:HiddenField ID="hfTwitterRequestTokenSecret" runat="server" />
            <asp:HiddenField ID="hfTwitterAccessToken" runat="server" />
            <asp:HiddenField ID="hfTwitterAccessSecret" runat="server" />
            <table>
                <tr><td colspan="2"><asp:Label ID="lblFacebookTopTitle" runat="server" Text="Facebook" /> <%= ShowhideFacebookconnectinfo %></td></tr>
                <tr id="trFB1" runat="server"><td colspan="2"><asp:HyperLink ID="hlToAppiConnectionFB" runat="server" Text="Set up the Facebook app in the general settings" /></td></tr>
                <tr id="trFB2" runat="server"><td colspan="2"><asp:CheckBox ID="cbFaceookSocialSharing" runat="server" Text="Post articles to Facebook" /></td></tr>
                <tr id="trFB2Details" runat="server"><td>Open Facebook links in</td><td><asp:DropDownList ID="ddlOpenDetailsFromFacebook" runat="server" /></td></tr>
                <tr id="trFB6" runat="server"><td colspan="2"><asp:Label ID="lblConectedToFacebook" runat="server" /> <asp:Label ID="lblConToFacebookError" runat="server" Visible="false" CssClass="normalRed" Text="Could not connect to Facebook." /> <asp:Button ID="btnOpenFacebookConnectionPanel" runat="server" Text="Connect to Facebook" CausesValidation="false" OnClick="btnOpenFacebookConnectionPanel_Click" /></td></tr>
                <tr id="trFB3" runat="server" Visible="false"><td colspan="2"><asp:HyperLink ID="hlVisitDetailInstrictionsFacebook" runat="server" Text="How to connect" Target="_blank" /> <asp:Label ID="lblFacebookSetup" runat="server" Text="Sign in with the link below, then choose where to post." /></td></tr>
                <tr id="trFB5" runat="server" Visible="false"><td>Post to</td><td><asp:DropDownList ID="ddlFacebookAccounts" runat="server"><asp:ListItem Value="">Keep the current choice</asp:ListItem><asp:ListItem Value="wall">My wall</asp:ListItem></asp:DropDownList></td></tr>
                <tr id="trFB4" runat="server" Visible="false"><td colspan="2"><asp:HyperLink ID="hlConnectToFacebook" runat="server" Target="_blank" /> <asp:Label ID="lblConnectToFBMessage" runat="server" /> <asp:Button ID="btnConnectToFacebook" runat="server" Text="Connect to facebook" CausesValidation="false" /></td></tr>
            </table>
            <asp:HiddenField ID="hfFacebookAccessToken" runat="server" />
            <table>
                <tr><td colspan="2"><asp:Label ID="lblLinkedInTopTitle" runat="server" Text="LinkedIn" /> <%= ShowhideLinkedInconnectinfo %></td></tr>
                <tr id="trLinkedIn1" runat="server"><td colspan="2"><asp:HyperLink ID="hlLinkedInApiConnection" runat="server" Text="Set up the LinkedIn app in the general settings" /></td></tr>
                <tr id="trLinkedIn2" runat="server"><td colspan="2"><asp:CheckBox ID="cbLinkedInSocialSharing" runat="server" Text="Post articles to LinkedIn" /></td></tr>
                <tr id="trLinkedIn2Details" runat="server"><td>Open LinkedIn links in</td><td><asp:DropDownList ID="ddlOpenDetailsFromLinkedIn" runat="server" /></td></tr>
                <tr id="trLinkedIn6" runat="server"><td colspan="2"><asp:Label ID="lblConectedToLinkedIn" runat="server" /> <asp:Label ID="lblConToLinkedInError" runat="server" Visible="false" CssClass="normalRed" Text="Could not connect to LinkedIn." /> <asp:Button ID="btnOpenLinkedInConnectionPanel" runat="server" Text="Connect to LinkedIn" CausesValidation="false" OnClick="btnOpenLinkedInConnectionPanel_Click" /></td></tr>
                <tr id="trLinkedIn3" runat="server" Visible="false"><td colspan="2"><asp:HyperLink ID="hlVisitDetailInstrictionsLinkedIn" runat="server" Text="How to connect" Target="_blank" /> <asp:Label ID="lblLinkedInSetup" runat="server" Text="Sign in with the link below, then press Connect." /></td></tr>
                <tr id="trLinkedIn5" runat="server" Visible="false"><td>Post to</td><td><asp:DropDownList ID="ddlLinkedInAccounts" runat="server"><asp:ListItem Value="">Keep the current choice</asp:ListItem></asp:DropDownList></td></tr>
                <tr id="trLinkedIn4" runat="server" Visible="false"><td colspan="2"><asp:HyperLink ID="hlConnectToLinkedIn" runat="server" Target="_blank" /> <asp:Label ID="lblConnectToLinkedInMessage" runat="server" /> <asp:Button ID="btnConnectToLinkedIn" runat="server" Text="Connect to linked in" CausesValidation="false" OnClick="btnConnectToLinkedIn_Click" /></td></tr>
            </table>
            <asp:HiddenField ID="hfLinkedInAccessToken" runat="server" />
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlCustomFieldSettingsSource.ClientID %>" data-hf="<%= hfCustomFields.ClientID %>" onclick="lvnToggle(this)"><%= CustomFields %></h3>
    <asp:HiddenField ID="hfCustomFields" runat="server" />
    <asp:Panel ID="pnlCustomFieldSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblCustomFieldSettings" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblCustomFieldSettings_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlCustomFieldSettings" runat="server">
            <table>
                <tr><td>Custom fields of</td><td><asp:RadioButtonList ID="rblCFUserSelectionType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="true">The group below</asp:ListItem><asp:ListItem Value="1">The group the author chooses</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>Custom field group</td><td><asp:DropDownList ID="ddlCFSelectedGroup" runat="server" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbCFEnableGroupSelection" runat="server" Text="Authors can choose the group" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbCFShowOnlyFilledItems" runat="server" Text="Show only fields that have a value" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlCanonicalURLsSettingsSource.ClientID %>" data-hf="<%= hfCanonicalURLs.ClientID %>" onclick="lvnToggle(this)">Canonical links and AMP</h3>
    <asp:HiddenField ID="hfCanonicalURLs" runat="server" />
    <asp:Panel ID="pnlCanonicalURLsSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblCanonicalURLsSettings" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblCanonicalURLsSettings_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlCanonicalURLsSettings" runat="server">
            <table>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableCanonicalLink" runat="server" Text="Add canonical links" /></td></tr>
                <tr><td>Canonical links point to</td><td><asp:DropDownList ID="ddlCanonicalLinksNewsInstance" runat="server" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbCreateAMPArticles" runat="server" Text="Create AMP pages of articles" /></td></tr>
                <tr><td>AMP theme</td><td><asp:DropDownList ID="ddlAMPArticleTheme" runat="server" OnSelectedIndexChanged="ddlAMPArticleTheme_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
                <tr><td>AMP template</td><td><asp:DropDownList ID="ddlAMPArticleTemplate" runat="server" /> <asp:CustomValidator ID="cvddlAMPArticleTemplate" runat="server" ErrorMessage="Choose an AMP template." Display="Dynamic" CssClass="normalRed" /> <asp:Label ID="lblAMPArticleTemplateError" runat="server" Visible="false" CssClass="normalRed" Text="Choose an AMP template." /></td></tr>
                <tr><td colspan="2"><asp:Button ID="btnDeleteCreatedAMPArticles" runat="server" Text="Delete the AMP pages of this module" CausesValidation="false" OnClick="btnDeleteCreatedAMPArticles_Click" /> <span id="lblDeleteCreatedAMPPagesMessages" runat="server"></span></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlMetaAndStructuredDataSettingsSource.ClientID %>" data-hf="<%= hfMetaAndStructuredDatas.ClientID %>" onclick="lvnToggle(this)">Meta tags and structured data</h3>
    <asp:HiddenField ID="hfMetaAndStructuredDatas" runat="server" />
    <asp:Panel ID="pnlMetaAndStructuredDataSettingsSource" runat="server">
        <asp:RadioButtonList ID="rblMetaAndStructuredDataSettings" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblMetaAndStructuredDataSettings_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Use the general (portal) settings</asp:ListItem><asp:ListItem Value="1">Use settings for this module</asp:ListItem><asp:ListItem Value="" style="display:none" /></asp:RadioButtonList>
        <asp:Panel ID="pnlMetaAndStructuredDataSettings" runat="server">
            <table>
                <tr><td colspan="2"><asp:Label ID="lblOpenGraphTitle" runat="server" Text="Open Graph" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableOpenGraph" runat="server" Text="Add Open Graph tags" /></td></tr>
                <tr><td>Template</td><td><asp:DropDownList ID="ddlOpenGraphTemplate" runat="server"><asp:ListItem Value="Default">Default</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableOpenGraphTemplateSelection" runat="server" Text="Choose the template per article" /></td></tr>
                <tr><td colspan="2"><asp:Label ID="lblTwitterCardsTitle" runat="server" Text="Twitter cards" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableTwitterCards" runat="server" Text="Add Twitter cards" /></td></tr>
                <tr><td>Template</td><td><asp:DropDownList ID="ddlTwitterCardsTemplate" runat="server"><asp:ListItem Value="Default">Default</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableTwitterCardsTemplateSelection" runat="server" Text="Choose the template per article" /></td></tr>
                <tr><td colspan="2"><asp:Label ID="lblStructuredDataTitle" runat="server" Text="Structured data" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableStructuredData" runat="server" Text="Add structured data" /></td></tr>
                <tr><td>Template</td><td><asp:DropDownList ID="ddlStructuredDataTemplate" runat="server"><asp:ListItem Value="Default">Default</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbEnableStructuredDataTemplateSelection" runat="server" Text="Choose the template per article" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlSeoURLSettings.ClientID %>" data-hf="<%= hfSeoURLSettingsState.ClientID %>" onclick="lvnToggle(this)"><%= SEO %></h3>
    <asp:HiddenField ID="hfSeoURLSettingsState" runat="server" />
    <asp:Panel ID="pnlSeoURLSettings" runat="server">
        <p><span id="lblSeoUrlPortalOnly" runat="server">These settings apply to the whole portal.</span></p>
        <asp:Panel ID="pnlSeoURLSettingsSourceTable" runat="server">
            <asp:GridView ID="gvCharList" runat="server" DataSourceID="odsGetCharList" AutoGenerateColumns="false" DataKeyNames="CharID">
                <Columns>
                    <asp:BoundField DataField="OldChar" HeaderText="Character in addresses" />
                    <asp:BoundField DataField="NewChar" HeaderText="Replaced with" />
                </Columns>
                <EmptyDataTemplate>No replacements yet.</EmptyDataTemplate>
            </asp:GridView>
            <table>
                <tr><td><asp:Label ID="lblOldCharacter" runat="server" Text="Character (up to 3)" AssociatedControlID="tbOldCharacter" /></td><td><asp:TextBox ID="tbOldCharacter" runat="server" MaxLength="3" /> <asp:RequiredFieldValidator ID="rfvACOld" runat="server" ControlToValidate="tbOldCharacter" ValidationGroup="SeoChars" ErrorMessage="Enter the character to replace." Display="Dynamic" CssClass="normalRed" /></td></tr>
                <tr><td><asp:Label ID="lblNewCharacter" runat="server" Text="Replace with (up to 3)" AssociatedControlID="tbNewCharacter" /></td><td><asp:TextBox ID="tbNewCharacter" runat="server" MaxLength="3" /> <asp:Button ID="btnAddCharacter" runat="server" Text="Add" ValidationGroup="SeoChars" OnClick="btnAddCharacter_Click" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <h3 data-pnl="<%= pnlGoogleMapsSettings.ClientID %>" data-hf="<%= hfGoogleMapsSettingsState.ClientID %>" data-ext="1" onclick="lvnToggle(this)"><%= GoogleMap %></h3>
    <asp:HiddenField ID="hfGoogleMapsSettingsState" runat="server" />
    <asp:Panel ID="pnlGoogleMapsSettings" runat="server">
        <p><span id="lblGoogleMapsPortalOnly" runat="server">These settings apply to the whole portal.</span></p>
        <asp:Panel ID="pnlGoogleMapsSettingsSourceTable" runat="server">
            <table>
                <tr><td>Google Maps API key</td><td><asp:TextBox ID="tbGoogleMapsApiKey" runat="server" /></td></tr>
                <tr><td colspan="2"><asp:CheckBox ID="cbMapsUserLocationRequest" runat="server" Text="Ask for the visitor's location" /></td></tr>
            </table>
        </asp:Panel>
    </asp:Panel>

    <p><asp:Label ID="lblSaveSettings" runat="server" /> <asp:CustomValidator ID="cvCategoriesTreeview" runat="server" ErrorMessage="Choose at least one category." Display="Dynamic" CssClass="normalRed" /></p>
    <p>
        <asp:LinkButton ID="btnSaveSettings" runat="server" Text="Save" OnClick="btnSaveSettings_Click" />
        <asp:LinkButton ID="btnSaveClose" runat="server" Text="Save and close" OnClick="btnSaveClose_Click" />
        <asp:LinkButton ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
    </p>
</asp:Panel>
<p><asp:HyperLink ID="linkClose" runat="server" Text="Close" /></p>
<asp:ObjectDataSource ID="odsGetCharList" runat="server" TypeName="EvriRen.Modules.LanraVexNews.DataAccess" SelectMethod="GetCharList">
    <SelectParameters>
        <asp:Parameter Name="portalId" Type="Int32" DefaultValue="-1" />
    </SelectParameters>
</asp:ObjectDataSource>
<%-- Section state: each hf*State field holds the class suffix that Page_Load appends to
     Constants.Settings_panel_content, so a section stays open or closed across postbacks. --%>
<script type="text/javascript">
var lvnShownClass = '<%= EvriRen.Modules.LanraVexNews.Constants.Settings_panel_content %>';
var lvnShownExtClass = '<%= EvriRen.Modules.LanraVexNews.Constants.Settings_panel_extended_content %>';
var lvnHiddenClass = '<%= EvriRen.Modules.LanraVexNews.Constants.Settings_panel_content_hide %>';
function lvnBase(h) { return h.getAttribute('data-ext') ? lvnShownExtClass : lvnShownClass; }
function lvnShow(h, show) {
    var p = document.getElementById(h.getAttribute('data-pnl')), hf = document.getElementById(h.getAttribute('data-hf'));
    if (!p || !hf) return;
    var b = lvnBase(h);
    hf.value = show ? '' : (lvnHiddenClass.indexOf(b) == 0 ? lvnHiddenClass.substring(b.length) : ' ' + lvnHiddenClass);
    p.className = b + hf.value;
}
function lvnToggle(h) {
    var p = document.getElementById(h.getAttribute('data-pnl'));
    if (p) lvnShow(h, p.className != lvnBase(h));
}
function lvnToggleAll(show) {
    var hs = document.getElementsByTagName('h3');
    for (var i = 0; i < hs.length; i++) if (hs[i].getAttribute('data-pnl')) lvnShow(hs[i], show);
}
(function () {
    var hs = document.getElementsByTagName('h3');
    for (var i = 0; i < hs.length; i++) {
        var h = hs[i], p = document.getElementById(h.getAttribute('data-pnl') || '');
        if (p) lvnShow(h, p.className == lvnBase(h));
    }
})();
<%-- Chosen tags and articles: ids kept as "-3-12-" in the hidden field, shown as a list. --%>
function lvnPick(a, hfId, msgId, id) {
    var hf = document.getElementById(hfId), list = document.getElementById(hfId + '_list');
    if (!hf || !list || !id) return false;
    var v = hf.value || '';
    if (v.indexOf('-' + id + '-') == -1) {
        hf.value = (v.length > 0 && v.charAt(v.length - 1) == '-' ? v : v + '-') + id + '-';
        var ol = list.getElementsByTagName('ol')[0];
        if (!ol) { list.innerHTML = ''; ol = document.createElement('ol'); list.appendChild(ol); }
        var li = document.createElement('li');
        li.className = 'RTESelectionOL';
        li.id = 'li_' + id;
        li.appendChild(document.createTextNode(a.textContent || a.innerText));
        ol.appendChild(li);
        var msg = document.getElementById(msgId);
        if (msg) msg.style.display = 'none';
    }
    return false;
}
function lvnUnpick(e, hfId) {
    e = e || window.event;
    var li = e.target || e.srcElement, hf = document.getElementById(hfId);
    while (li && li.tagName != 'LI') li = li.parentNode;
    if (!li || !hf || !li.id || li.id.indexOf('li_') != 0) return;
    hf.value = hf.value.replace('-' + li.id.substring(3) + '-', '-');
    if (hf.value == '-') hf.value = '';
    li.parentNode.removeChild(li);
}
<%-- The custom-field filter row follows its check box without a postback. --%>
function lvnToggleNextRow(span) {
    var cb = span.getElementsByTagName('input')[0], tr = span;
    while (tr && tr.tagName != 'TR') tr = tr.parentNode;
    var next = tr ? tr.nextSibling : null;
    while (next && next.nodeType != 1) next = next.nextSibling;
    if (cb && next) { next.style.display = cb.checked ? '' : 'none'; next.style.visibility = cb.checked ? '' : 'hidden'; }
}
var lvnDateFormat = '<%= dateFormat %>';
</script>
<script type="text/javascript"><%= CustomFieldFilterJSFunctions %></script>
<script type="text/javascript"><%= includeLBJS %></script>
<script type="text/javascript"><%= PortalSharingJS %></script>
<%-- Labels for the per-article options and limits of the permission rows. --%>
<script type="text/javascript">
var customize_add_edit = <%= getcustomize_add_edit() %>;
var lvnLimitTexts = { "Articles": "<%= HttpUtility.JavaScriptStringEncode(MaximumNumberOfArticles) %>", "Images": "<%= HttpUtility.JavaScriptStringEncode(MaximumNumberOfImagesPerArticle) %>", "Videos": "<%= HttpUtility.JavaScriptStringEncode(MaximumNumberOfVideosPerArticle) %>", "Audios": "<%= HttpUtility.JavaScriptStringEncode(MaximumNumberOfAudiosPerArticle) %>", "Documents": "<%= HttpUtility.JavaScriptStringEncode(MaximumNumberOfDocumentsPerArticle) %>", "Links": "<%= HttpUtility.JavaScriptStringEncode(MaximumNumberOfLinksPerArticle) %>", "Tags": "<%= HttpUtility.JavaScriptStringEncode(MaximumNumberOfTagsPerArticle) %>", "Categories": "<%= HttpUtility.JavaScriptStringEncode(MaximumNumberOfCategoriesPerArticle) %>", "SetExpireDate": "<%= HttpUtility.JavaScriptStringEncode(SetExpireDate) %>", "Days": "<%= HttpUtility.JavaScriptStringEncode(Days) %>", "Hours": "<%= HttpUtility.JavaScriptStringEncode(Hours) %>", "Minutes": "<%= HttpUtility.JavaScriptStringEncode(Minutes) %>" };
</script>
<script type="text/javascript"><%= GetAllCategoriesObject() %>;</script>
