/*
 * Runs the settings page's social connection panels and two paged pickers for filtering articles:
 * one by tags and one by articles within a category. The connect-panel handlers show and hide
 * groups of table rows. They also build authorization links from app credentials decoded out of
 * the portal settings. Later, the LinkedIn connect button reads an access token from session
 * state, fetches the profile and stores "id;token" in a hidden field. Tag paging is zero-based and
 * article paging is one-based; each pager keeps its current page in a hidden field, while page
 * counts and the tag sort key live in ViewState. Every paging handler writes the hidden field
 * before calling its loader, because the loader reads that field back to decide which arrow
 * buttons to show.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security.Membership;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Skins.Controls;
using System.Net;
using System.IO;
using System.Data;
using System.Web.Script.Serialization;
using DotNetNuke.Entities.Users;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase
    {
        #region Event Handlers

        /// <summary>
        /// Works as a toggle, using a visible trFB3 as the sign that the panel is open. A second
        /// click collapses the connection rows and returns without building a new link. On opening,
        /// it decodes the app id and secret, builds a login URL with the Facebook client and shows
        /// the connection rows.
        /// </summary>
        protected void btnOpenFacebookConnectionPanel_Click(object sender, EventArgs e)
        {
            lblConToFacebookError.Visible = false;
            if (trFB3.Visible)
            {
                trFB2.Visible = false;
                trFB2Details.Visible = false;
                trFB3.Visible = false;
                trFB4.Visible = false;
                trFB5.Visible = false;
                return;
            }

            try
            {
                // Sharing stays disabled until a connection finishes.
                cbFaceookSocialSharing.Enabled = false;
                // Both app credentials are stored encoded in the portal settings and decoded with
                // the same fixed arguments used for the LinkedIn values.
                string sAppId = DataAccess.DecodeData(portalSettings.FacebookAppID, "DECODE_KEY_1", "DECODE_KEY_2", "DECODE_KEY_3", 2, "DECODE_KEY_4", 128);
                string sAppSecret = DataAccess.DecodeData(portalSettings.FacebookAppSecret, "DECODE_KEY_1", "DECODE_KEY_2", "DECODE_KEY_3", 2, "DECODE_KEY_4", 128);
                string sGuid = Guid.NewGuid().ToString();
                Facebook.FacebookClient oFbClient = new Facebook.FacebookClient();
                // The state sent with the login is Base64 over UTF-8 JSON holding the return page,
                // a fresh GUID and ret_params as "AppId:<ModuleId>;UserId:<UserId>", so module and
                // user travel through the round trip. For example, module 412 and user 7 give
                // "AppId:412;UserId:7".
                String encodedState = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(oFbClient.SerializeJson(new { next = Globals.AddHTTP(Request.Url.Host + "/Admin/Default.aspx?active=lanravex_news_settings"), state = sGuid, ret_params = "AppId:" + ModuleId.ToString() + ";UserId:" + UserId.ToString() })));
                // The redirect URI repeats the return page built from the request host, so the
                // provider sends the browser back to the same admin settings page; the scope asks
                // for profile, email and publishing rights.
                Uri uri = oFbClient.GetLoginUrl(new
                {
                    client_id = sAppId,
                    client_secret = sAppSecret,
                    redirect_uri = Globals.AddHTTP(Request.Url.Host + "/Admin/Default.aspx?active=lanravex_news_settings"),
                    scope = "public_profile,email,publish_actions",
                    response_type = "code",
                    state = encodedState
                });

                // The hyperlink only points at the login page; nothing is sent to Facebook until
                // the user follows it.
                hlConnectToFacebook.NavigateUrl = uri.AbsoluteUri;

                trFB5.Visible = true;
                trFB2.Visible = true;
                trFB2Details.Visible = true;
                trFB3.Visible = true;
                trFB4.Visible = true;
                trFB5.Visible = false;
            }
            catch (Exception ex)
            {
                // Any failure while decoding or building the link is logged, and the error label
                // is shown instead of the connection rows.
                DataAccess.LogException(ex, "Could not connect to Facebook!", UserId, PortalSettings);
                lblConToFacebookError.Visible = true;
            }
        }


        /// <summary>
        /// Uses the same toggle as the Facebook panel, keyed on trLinkedIn3: if that row is
        /// visible, the click hides all LinkedIn rows and returns. Opening clears the session
        /// token, so btnConnectToLinkedIn_Click cannot reuse one from an earlier attempt. It then
        /// disables sharing and builds the OAuth 2 authorization link by hand.
        /// </summary>
        protected void btnOpenLinkedInConnectionPanel_Click(object sender, EventArgs e)
        {
            lblConToLinkedInError.Visible = false;
            if (trLinkedIn3.Visible)
            {
                trLinkedIn2.Visible = false;
                trLinkedIn2Details.Visible = false;
                trLinkedIn3.Visible = false;
                trLinkedIn4.Visible = false;
                trLinkedIn5.Visible = false;
                return;
            }

            try
            {
                Session["LinkedInAccToken"] = "";
                cbLinkedInSocialSharing.Enabled = false;
                string sClientId = DataAccess.DecodeData(portalSettings.LinkedInClientID, "DECODE_KEY_1", "DECODE_KEY_2", "DECODE_KEY_3", 2, "DECODE_KEY_4", 128);
                string sClientSecret = DataAccess.DecodeData(portalSettings.LinkedInClientSecret, "DECODE_KEY_1", "DECODE_KEY_2", "DECODE_KEY_3", 2, "DECODE_KEY_4", 128);
                string RedirectLink = Globals.AddHTTP(Request.Url.Host + "/Admin/Default.aspx?active=lanravex_news_settings");
                // Only the redirect link is URL-encoded; the client id goes in as decoded, and the
                // state is a new GUID on each opening.
                hlConnectToLinkedIn.NavigateUrl = "https://www.linkedin.com/uas/oauth2/authorization?response_type=code&client_id=" + sClientId + "&redirect_uri=" + Server.UrlEncode(RedirectLink) + "&state=" + System.Guid.NewGuid().ToString() + "&scope=r_basicprofile%20w_share";
                trLinkedIn2.Visible = true;
                trLinkedIn2Details.Visible = true;
                trLinkedIn3.Visible = true;
                trLinkedIn4.Visible = true;
                trLinkedIn5.Visible = false;
            }
            catch (Exception ex)
            {
                DataAccess.LogException(ex, "btnOpenLinkedInConnectionPanel_Click!", UserId, PortalSettings);
                lblConToLinkedInError.Visible = true;
            }
        }


        /// <summary>
        /// Completes the LinkedIn connection only when session state holds a non-empty token.
        /// Opening the panel resets that value to an empty string, so a token has to be stored in
        /// the session after that for this branch to run. Otherwise only the prompt text is set.
        /// </summary>
        protected void btnConnectToLinkedIn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Session["LinkedInAccToken"] as string))
            {
                string sAppAccToken = Session["LinkedInAccToken"].ToString();
                string sClientId = DataAccess.DecodeData(portalSettings.LinkedInClientID, "DECODE_KEY_1", "DECODE_KEY_2", "DECODE_KEY_3", 2, "DECODE_KEY_4", 128);
                string sClientSecret = DataAccess.DecodeData(portalSettings.LinkedInClientSecret, "DECODE_KEY_1", "DECODE_KEY_2", "DECODE_KEY_3", 2, "DECODE_KEY_4", 128);

                // The token travels as the oauth2_access_token query parameter, and the profile is
                // requested in JSON format.
                var httpWebRequest = (HttpWebRequest)WebRequest.Create("https://api.linkedin.com/v1/people/~?format=json&oauth2_access_token=" + sAppAccToken);

                var response = (HttpWebResponse)httpWebRequest.GetResponse();

                String json = new StreamReader(response.GetResponseStream()).ReadToEnd();
                // The response body is read to the end and mapped onto the LinkedIn Profile type;
                // only its id is used below.
                var profile = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Modules.LanraVexNews.ApiIntegration.LinkedIn.Profile>(json);

                // One fixed "LinkedIn" entry is added to the account list on each successful
                // connect.
                ddlLinkedInAccounts.Items.Add(new System.Web.UI.WebControls.ListItem("LinkedIn", "LinkedIn"));

                trLinkedIn5.Visible = true;
                // The hidden field packs profile id and token as "id;token", so both post back
                // with the form; for example, id "abc" with token "t1" gives "abc;t1".
                hfLinkedInAccessToken.Value = profile.id + ";" + sAppAccToken;

                // Sharing and the details dropdown are enabled only after the profile call has
                // succeeded, and the sharing box is checked as well.
                cbLinkedInSocialSharing.Enabled = true;
                cbLinkedInSocialSharing.Checked = true;
                ddlOpenDetailsFromLinkedIn.Enabled = true;
                lblConectedToLinkedIn.Text = Localization.GetString("lblConectedToLinkedIn.Text", this.LocalResourceFile);
                lblConnectToLinkedInMessage.Text = Localization.GetString("lblConnectToLinkedIn.Text", this.LocalResourceFile);
                return;
            }
            lblConnectToLinkedInMessage.Text = "To connect first authorize with the LinkedIn icon!";
        }

        /// <summary>
        /// Each sort link stores its key in ViewState, resets the tag pager's hidden field to page
        /// 0 and reloads the first page, so later page clicks keep the chosen order.
        /// </summary>
        protected void lbLastAddedTags_Click(object sender, EventArgs e)
        {
            SetTagSortKey("LastModifiedOnDate");
            hgPageIDFilterByTags.Value = "0";
            LoadTagCloud(0, tagPageSize, GetTagSortKey());
        }

        /// <summary>
        /// HitCount selects the popular-tags query in LoadTagCloud.
        /// </summary>
        protected void lbMostPopularTags_Click(object sender, EventArgs e)
        {
            SetTagSortKey("HitCount");
            hgPageIDFilterByTags.Value = "0";
            LoadTagCloud(0, tagPageSize, GetTagSortKey());
        }

        /// <summary>
        /// TagName is also the key GetTagSortKey returns when nothing is stored.
        /// </summary>
        protected void lbAllAddedTags_Click(object sender, EventArgs e)
        {
            SetTagSortKey("TagName");
            hgPageIDFilterByTags.Value = "0";
            LoadTagCloud(0, tagPageSize, GetTagSortKey());
        }

        /// <summary>
        /// Turning the filter on loads the first page sorted by name, passing "TagName" directly
        /// rather than the stored key; turning it off only hides the row.
        /// </summary>
        protected void cbFilterArticlesByTags_CheckedChanged(object sender, EventArgs e)
        {
            if (cbFilterArticlesByTags.Checked)
            {
                trFilterArticlesByTags.Visible = true;
                LoadTagCloud(0, tagPageSize, "TagName");
            }
            else
            {
                trFilterArticlesByTags.Visible = false;
            }
        }

        #region Repeater Articles Tags Paging

        /// <summary>
        /// Returns the tag page count that LoadTagCloud stored in ViewState under "PageIndexTags",
        /// or 0 before any load has run.
        /// </summary>
        private int GetTagPageCount()
        {
            int pageCount = 0;
            if (this.ViewState["PageIndexTags"] != null)
            {
                pageCount = (int)this.ViewState["PageIndexTags"];
            }
            return pageCount;
        }

        private void SetTagPageCount(int value)
        {
            this.ViewState["PageIndexTags"] = value;
        }

        /// <summary>
        /// Returns the stored tag sort key, or "TagName" if none is stored. LoadTagCloud has a
        /// query for only three keys: TagName, LastModifiedOnDate and HitCount.
        /// </summary>
        private string GetTagSortKey()
        {
            string _sortField = "TagName";

            if (this.ViewState["SortField"] != null)
            {
                _sortField = (string)this.ViewState["SortField"];
            }
            return _sortField;
        }

        private void SetTagSortKey(string value)
        {
            this.ViewState["SortField"] = value;
        }

        #endregion

        /// <summary>
        /// The command argument is read as a zero-based tag page index; an argument that does not
        /// parse is ignored.
        /// </summary>
        protected void repPaggeingFilterByTags_ItemCommand(Object source, RepeaterCommandEventArgs e)
        {
            int _pageIndex = 0;

            if (int.TryParse(e.CommandArgument.ToString(), out _pageIndex))
            {
                hgPageIDFilterByTags.Value = _pageIndex.ToString();
                LoadTagCloud(_pageIndex, tagPageSize, GetTagSortKey());
            }

        }

        /// <summary>
        /// First goes to zero-based page 0 and keeps the stored sort key.
        /// </summary>
        protected void ibFilterByTagsFirst_Click(object sender, EventArgs e)
        {
            hgPageIDFilterByTags.Value = "0";
            LoadTagCloud(0, tagPageSize, GetTagSortKey());
        }

        /// <summary>
        /// Left steps back one page from the hidden field's zero-based value; it does nothing at
        /// page 0 or when the field does not parse.
        /// </summary>
        protected void ibFilterByTagsLeft_Click(object sender, EventArgs e)
        {
            int _pageIndex = 0;

            if (int.TryParse(hgPageIDFilterByTags.Value, out _pageIndex))
            {
                if (_pageIndex - 1 >= 0)
                {
                    hgPageIDFilterByTags.Value = (_pageIndex - 1).ToString();
                    LoadTagCloud(_pageIndex - 1, tagPageSize, GetTagSortKey());
                }
            }

        }

        /// <summary>
        /// Right has no upper bound of its own; LoadTagCloud hides this button on the last page,
        /// which keeps the index in range.
        /// </summary>
        protected void ibFilterByTagsRight_Click(object sender, EventArgs e)
        {
            int _pageIndex = 0;

            if (int.TryParse(hgPageIDFilterByTags.Value, out _pageIndex))
            {
                hgPageIDFilterByTags.Value = (_pageIndex + 1).ToString();
                LoadTagCloud(_pageIndex + 1, tagPageSize, GetTagSortKey());
            }
        }

        /// <summary>
        /// Last uses the page count stored by the previous load, so with 5 pages it loads
        /// zero-based page 4.
        /// </summary>
        protected void ibFilterByTagsLast_Click(object sender, EventArgs e)
        {
            hgPageIDFilterByTags.Value = (GetTagPageCount() - 1).ToString();
            LoadTagCloud(GetTagPageCount() - 1, tagPageSize, GetTagSortKey());
        }

        #region Repeater Articles Paging

        /// <summary>
        /// Returns the article page count that LoadArticleFilter stored under "PageIndex", or 0
        /// before any load.
        /// </summary>
        private int GetArticlePageCount()
        {
            int pageCount = 0;
            if (this.ViewState["PageIndex"] != null)
            {
                pageCount = (int)this.ViewState["PageIndex"];
            }
            return pageCount;
        }

        private void SetArticlePageCount(int value)
        {
            this.ViewState["PageIndex"] = value;
        }

        /// <summary>
        /// Loads one page of articles for the selected category and rebuilds the one-based numbered
        /// pager. PageIndex starts at 1, and PageSize must be above zero because it divides the
        /// total. A category value that does not parse skips the query and binds the
        /// default-constructed ArticleFilterData.
        /// </summary>
        private void LoadArticleFilter(int PageIndex, int  PageSize, string  selectedCategoryId)
        {
            NewsDataController dbControl = new NewsDataController(PortalSettings, UserInfo, false);
            NewsDataController.ArticleFilterData result = new NewsDataController.ArticleFilterData();
            
            int categoryId = 0;

            if (int.TryParse(selectedCategoryId, out categoryId))
            {
                // Converts the page to a one-based row range: PageIndex 3 with PageSize 10 asks
                // for rows 21 through 30.
                result = dbControl.GetArticlesByCategoryWithoutPermissions(
                    PortalId,
                    (PageIndex - 1) * PageSize + 1,
                    ((PageIndex - 1) * PageSize) + 1 + PageSize - 1,
                    categoryId,
                    this.sharingPortalIds);
            }

            dlFilterPerArticle.DataSource = result.articleFilterList;
            dlFilterPerArticle.DataBind();

            pnlArticlePager.Visible = true;

            // The page count is the total divided by the size, rounded up: 25 items at 10 per page
            // give 25/10 = 2 with remainder 5, so 3 pages.
            SetArticlePageCount(result.AllItemsCountForPageing / PageSize);
            if (result.AllItemsCountForPageing % PageSize != 0)
            {
                SetArticlePageCount(GetArticlePageCount() + 1);
            }

            // With one page or none, the pager panel is hidden and no pager rows are built.
            if (GetArticlePageCount() > 1)
            {
                DataTable pagerRows = new DataTable();
                pagerRows.Columns.Add("ID");
                pagerRows.Columns.Add("MessageRow");

                // When there are fewer pages than PageSize, every page number gets a row;
                // otherwise only a window of PageSize page numbers is shown.
                if (PageSize > GetArticlePageCount())
                {
                    for (int i = 1; i <= GetArticlePageCount(); i++)
                    {
                        DataRow dr = pagerRows.NewRow();
                        dr["ID"] = i;
                        if (PageIndex == i)
                        {
                            dr["MessageRow"] = "paggingwrap selectedItem";
                        }
                        else
                        {
                            dr["MessageRow"] = "paggingwrap";
                        }
                        pagerRows.Rows.Add(dr);
                    }
                }
                else
                {
                    ibArticlePagerRight.Visible = true;
                    ibArticlePagerLast.Visible = true;

                    // The window is the block of PageSize pages that holds PageIndex, kept as a
                    // zero-based start. With PageSize 10, PageIndex 13 gives 1 remainder 3, so
                    // start 10 and rows 11 to 20. PageIndex 20 gives 2 remainder 0, so start 20 -
                    // 10 = 10 and again rows 11 to 20. PageIndex 5 and PageIndex 10 both give
                    // start 0.
                    int windowStart = PageIndex / PageSize;

                    int remainder = PageIndex % PageSize;

                    if (remainder != 0)
                    {
                        windowStart = windowStart * PageSize;
                    }
                    else
                    {
                        windowStart = (windowStart * PageSize) - PageSize;
                    }

                    // A start of 1 or below is forced to 0, so the first block begins at page 1.
                    if (windowStart <= 1)
                    {
                        windowStart = 0;
                    }

                    // The end is clipped to the page count: with 25 pages and PageIndex 23 the
                    // window runs from start 20 to 25, giving rows 21 to 25.
                    int windowEnd = windowStart + PageSize;

                    if (windowEnd >= GetArticlePageCount())
                    {
                        windowEnd = GetArticlePageCount();
                    }

                    // First and Left are hidden here and shown again below only when the hidden
                    // field holds a page above 1.
                    ibArticlePagerLeft.Visible = false;
                    ibArticlePagerFirst.Visible = false;
                    // Row IDs are one-based page numbers, and the row for PageIndex gets the extra
                    // selectedItem class.
                    for (int i = windowStart; i < windowEnd; i++)
                    {
                        DataRow dr = pagerRows.NewRow();
                        dr["ID"] = i + 1;

                        if (PageIndex == (i + 1))
                        {
                            dr["MessageRow"] = "paggingwrap selectedItem";
                        }
                        else
                        {
                            dr["MessageRow"] = "paggingwrap";
                        }

                        pagerRows.Rows.Add(dr);
                    }
                }

                int _pageIndex = 0;

                // The hidden field holds the one-based article page; 1 is written on a reset, and
                // it hides First and Left.
                if (int.TryParse(hgPageIDFilterByArticleID.Value, out _pageIndex))
                {
                    if (_pageIndex > 1)
                    {
                        ibArticlePagerFirst.Visible = true;
                        ibArticlePagerLeft.Visible = true;
                    }
                    else
                    {
                        ibArticlePagerFirst.Visible = false;
                        ibArticlePagerLeft.Visible = false;
                    }

                    // Right and Last stay visible while the one-based page is below the count, so
                    // on page 3 of 3 both are hidden. If the field does not parse, the visibility
                    // set above stays.
                    ibArticlePagerRight.Visible = _pageIndex < GetArticlePageCount();
                    ibArticlePagerLast.Visible = _pageIndex < GetArticlePageCount();
                }

                repPaggeingFilterByArticle.DataSource = pagerRows;
                repPaggeingFilterByArticle.DataBind();
            }
            else
            {
                pnlArticlePager.Visible = false;
            }
        }

        /// <summary>
        /// Loads one page of tags with the query matching sortField and rebuilds the tag pager,
        /// whose indexes are zero-based. For every sort key, the total comes from the by-name count
        /// query. That count runs only when the page returned rows, so an empty page leaves the
        /// total at 0 and hides the pager.
        /// </summary>
        private void LoadTagCloud(Int32 PageIndexDB, Int32 PageSize, string sortField)
        {
            DataSet allTags = new DataSet();

            int TotalItemsCount = 0;

            switch (sortField)
            {
                case "TagName":
                    // Converts the zero-based page to a one-based row range: PageIndexDB 2 with
                    // PageSize 20 asks for rows 41 through 60.
                    allTags = TagCloudDB.GetCloudTagsSortByName(
                                                            PortalId,
                                                            (PageIndexDB * PageSize) + 1,
                                                            ((PageIndexDB * PageSize) + PageSize),
                                                            this.sharingPortalIds);
                    break;

                case "LastModifiedOnDate":
                    allTags = TagCloudDB.GetCloudTagsSortByModified(
                                                            PortalId,
                                                            (PageIndexDB * PageSize) + 1,
                                                            ((PageIndexDB * PageSize) + PageSize),
                                                            this.sharingPortalIds);
                    break;

                case "HitCount":
                    allTags = TagCloudDB.GetCloudTagsSortByPopular(
                                                            PortalId,
                                                            (PageIndexDB * PageSize) + 1,
                                                            ((PageIndexDB * PageSize) + PageSize),
                                                            this.sharingPortalIds);
                    break;
            }

            if (allTags.Tables[0].Rows.Count > 0)
            {
                TotalItemsCount = TagCloudDB.GetCloudTagsSortByNameCount(
                                                                    PortalId,
                                                                    0,
                                                                    0,
                                                                    this.sharingPortalIds);
            }

            dlListOfExistingTags.DataSource = allTags;
            dlListOfExistingTags.DataBind();

            allTags.Dispose();

            pnlFilterByTagsPager.Visible = true;

            // Uses the same rounded-up division as the article pager: 41 tags at 20 per page give
            // 2 full pages plus one for the remainder, 3 in all.
            SetTagPageCount(TotalItemsCount / PageSize);
            if (TotalItemsCount % PageSize != 0)
            {
                SetTagPageCount(GetTagPageCount() + 1);
            }

            if (GetTagPageCount() > 1)
            {
                DataTable pagerRows = new DataTable();
                pagerRows.Columns.Add("ID");
                pagerRows.Columns.Add("PageNumber");
                pagerRows.Columns.Add("MessageRow");

                // Every tag page gets a row, with no window. ID holds the zero-based index and
                // PageNumber the one-based label, so the row with ID 0 reads 1.
                for (int i = 0; i < GetTagPageCount(); i++)
                {
                    DataRow dr = pagerRows.NewRow();
                    dr["ID"] = i;
                    dr["PageNumber"] = (i + 1);
                    if (PageIndexDB == i)
                    {
                        dr["MessageRow"] = "paggingwrap selectedItem";
                    }
                    else
                    {
                        dr["MessageRow"] = "paggingwrap";
                    }
                    pagerRows.Rows.Add(dr);
                }

                int _pageIndex = 0;

                if (int.TryParse(hgPageIDFilterByTags.Value, out _pageIndex))
                {
                    if (_pageIndex > 0)
                    {
                        ibFilterByTagsFirst.Visible = true;
                        ibFilterByTagsLeft.Visible = true;
                    }
                    else
                    {
                        ibFilterByTagsFirst.Visible = false;
                        ibFilterByTagsLeft.Visible = false;
                    }

                    // Right and Last hide on the last zero-based page: with 3 pages they show at
                    // index 0 and 1 and hide at 2.
                    ibFilterByTagsRight.Visible = _pageIndex < GetTagPageCount() - 1;
                    ibFilterByTagsLast.Visible = _pageIndex < GetTagPageCount() - 1;
                }

                repPaggeingFilterByTags.DataSource = pagerRows;
                repPaggeingFilterByTags.DataBind();
            }
            else
            {
                pnlFilterByTagsPager.Visible = false;
            }
        }

        #endregion

        /// <summary>
        /// When filtering by categories, the per-article table is hidden. cvCategoriesTreeview is
        /// then enabled only when neither cbDisplayAllCategories nor cbBoundModuleToCategory is
        /// checked. Otherwise the per-article table shows, page 1 of the current category's
        /// articles loads, and the validator is off.
        /// </summary>
        protected void rblFilterArticlesBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rblFilterArticlesBy.SelectedValue == "ByCategories")
            {
                tblPerArticleFilter.Visible = false;
                tblDefaultArticleFilter.Visible = true;
                tblDefaultArticleFilterCF.Visible = true;
                if (cbDisplayAllCategories.Checked || cbBoundModuleToCategory.Checked)
                {
                    cvCategoriesTreeview.Enabled = false;
                }
                else
                {
                    cvCategoriesTreeview.Enabled = true;
                }
            }
            else
            {
                tblPerArticleFilter.Visible = true;
                tblDefaultArticleFilter.Visible = false;
                tblDefaultArticleFilterCF.Visible = false;
                LoadArticleFilter(1, articlePageSize, ddlCategoryIDListFilterByArticle.SelectedValue);
                cvCategoriesTreeview.Enabled = false;
            }
        }

        /// <summary>
        /// Each pager command carries a one-based page number. It is written to the hidden field
        /// before the load, so the arrow checks in LoadArticleFilter see the new page.
        /// </summary>
        protected void repPaggeingFilterByArticle_ItemCommand(Object source, RepeaterCommandEventArgs e)
        {
            int _pageIndex;

            if (int.TryParse(e.CommandArgument.ToString(), out _pageIndex))
            {
                hgPageIDFilterByArticleID.Value = _pageIndex.ToString();
                LoadArticleFilter(_pageIndex, articlePageSize, ddlCategoryIDListFilterByArticle.SelectedValue);
            }
        }

        /// <summary>
        /// Category "0" returns without loading, so the previously bound article list stays in
        /// place.
        /// </summary>
        protected void ddlCategoryIDListFilterByArticle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlCategoryIDListFilterByArticle.SelectedValue == "0")
            {
                // With no category chosen, the border is removed only when no articles have been
                // picked, judged by the hidden list with its "-" marks removed.
                if (hfSelectedArticles.Value.Replace("-", "").Trim() == string.Empty)
                {
                    divFilterByArticles.Style.Add("border", "none");
                }
                return;
            }
            else
            {
                // A real category gets a visible border around the article list.
                divFilterByArticles.Style.Add("border", "1px solid #DFDFDF");
                // The hidden field is reset to page 1 while page 1 is loaded; it hides First
                // and Left.
                hgPageIDFilterByArticleID.Value = "1";
                LoadArticleFilter(1, articlePageSize, ddlCategoryIDListFilterByArticle.SelectedValue);
            }
        }

        /// <summary>
        /// First resets to page 1, which LoadArticleFilter treats as the first page, hiding First
        /// and Left.
        /// </summary>
        protected void ibArticlePagerFirst_Click(object sender, EventArgs e)
        {
            hgPageIDFilterByArticleID.Value = "1";
            LoadArticleFilter(1, articlePageSize, ddlCategoryIDListFilterByArticle.SelectedValue);
        }

        /// <summary>
        /// Left stops at page 1: it moves only while the one-based page minus one is still above 0.
        /// </summary>
        protected void ibArticlePagerLeft_Click(object sender, EventArgs e)
        {
            int _pageIndex = 0;

            if (int.TryParse(hgPageIDFilterByArticleID.Value, out _pageIndex))
            {
                if (_pageIndex - 1 > 0)
                {
                    hgPageIDFilterByArticleID.Value = (_pageIndex - 1).ToString();
                    LoadArticleFilter(_pageIndex - 1, articlePageSize, ddlCategoryIDListFilterByArticle.SelectedValue);
                }
            }
        }

        /// <summary>
        /// Right has no bound of its own; it relies on LoadArticleFilter hiding it on the last
        /// page.
        /// </summary>
        protected void ibArticlePagerRight_Click(object sender, EventArgs e)
        {
            int _pageIndex = 0;

            if (int.TryParse(hgPageIDFilterByArticleID.Value, out _pageIndex))
            {
                hgPageIDFilterByArticleID.Value = (_pageIndex + 1).ToString();
                LoadArticleFilter(_pageIndex + 1, articlePageSize, ddlCategoryIDListFilterByArticle.SelectedValue);
            }
        }

        /// <summary>
        /// Last uses the article page count from the previous load, which in the one-based scheme
        /// is also the last page number.
        /// </summary>
        protected void ibArticlePagerLast_Click(object sender, EventArgs e)
        {
            hgPageIDFilterByArticleID.Value = GetArticlePageCount().ToString();
            LoadArticleFilter(GetArticlePageCount(), articlePageSize, ddlCategoryIDListFilterByArticle.SelectedValue);
        }

        #endregion 
    }
}
