/*
 * Validates the publish and expire dates typed on the settings form, then copies every control on
 * the form into one of two records and stores it: the portal-wide news settings record, or this
 * module's own record. The related rows are stored with it: permissions, author and group
 * selections, category links, tag and article-ID filters, forum links, gallery display settings
 * and custom field filters. SaveSettings does all of this in one pass through one of three
 * branches. SavePartFailed is called from the catch blocks around the filter writes and sets the
 * shared saveFailed flag, so a failed block is logged while the rest of the save carries on. The
 * date checks run before anything is loaded or written, but the AMP template check returns only
 * after some rows have already been rewritten. A localized success or warning message goes to the
 * result label, and only a fully successful save clears the portal's news and rotator cache.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Text;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using EvriRen.Modules.LanraVexnews.Library;
using EvriRen.Modules.LanraVexnews.SettingsController;

using DotNetNuke;
using DotNetNuke.Services.Localization;
using DotNetNuke.Security.Roles;

using DotNetNuke.Services.Scheduling;
using DotNetNuke.Framework;
using DotNetNuke.Common;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Portals;

using DotNetNuke.Entities.Modules;
using EvriRen.Modules.LanraVexNews.SimpleForumIntegration;


namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        /// <summary>Set when a part of the save fails; SaveSettings then reports failure.</summary>
        private bool saveFailed;

        /// <summary>Logs the exception of a part of the save that failed and marks the save as failed.</summary>
        private void SavePartFailed(Exception ex, string part)
        {
            // The part name passed here is the text each catch block below supplies, so the log
            // entry shows which block of the save threw; the exception is not rethrown, and
            // SaveSettings continues with the next block.
            DataAccess.LogException(ex, part, UserId, PortalSettings);
            // SaveSettings reads this flag only after every branch and the custom field filters
            // have run, so one failed block turns the whole call's result to false while the
            // writes made by the other blocks stay in place.
            saveFailed = true;
        }

        /// <summary>
        /// Validates the form, then writes settings by one of three paths: portal-wide (general
        /// settings), switching this instance back to portal-wide values, or this instance only. It
        /// returns false on any validation failure and leaves the matching error label visible, and
        /// when a part of the save failed (saveFailed). The news and rotator cache is cleared only
        /// when it returns true.
        /// </summary>
        private bool SaveSettings()
        {
            // dateout only receives the results of the two parse checks below; the dates used
            // later are parsed again from the same text boxes.
            DateTime dateout;
            // All three date labels are hidden first, so a message left from an earlier postback
            // does not stay on screen when this attempt passes or fails for a different reason.
            lblPubDateError.Visible = lblExpireDateError.Visible = lblPublishExpireDateInfo.Visible = false;
            // The publish date text is checked only when the dropdown selects an explicit date;
            // for the other publish modes the text box is not read here. A failure returns before
            // the expire check runs, so at most one of the two date error labels shows per
            // attempt.
            if (ddlPublishDateSettings.SelectedValue == ((int)PublishDateTypeEnum.SelectedDate).ToString())
            {
                if (!DateTime.TryParse(tbxPublishDate.Text, out dateout))
                {
                    lblPubDateError.Visible = true;
                    // Returning here happens before any settings object is loaded or any row is
                    // written, so a bad date leaves all stored data untouched.
                    return false;
                }
            }

            // The same rule applies to the expire date: only the explicit-date mode requires text
            // that DateTime.TryParse accepts.
            if (ddlExpireDateSettings.SelectedValue == ((int)ExpireDateTypeEnum.SelectedDate).ToString())
            {
                if (!DateTime.TryParse(tbxExpireDate.Text, out dateout))
                {
                    lblExpireDateError.Visible = true;
                    return false;
                }
            }

            // The order of the two dates is compared only when both modes are explicit; relative
            // modes are never compared. Both texts are known to parse at this point, because each
            // check above returns false otherwise.
            if (ddlPublishDateSettings.SelectedValue == ((int)PublishDateTypeEnum.SelectedDate).ToString() && ddlExpireDateSettings.SelectedValue == ((int)ExpireDateTypeEnum.SelectedDate).ToString())
            {
                // default(DateTime) is only a starting value; TryParse overwrites it, and the
                // checks above ensure that it succeeds.
                DateTime pubDate = default(DateTime);
                DateTime.TryParse(tbxPublishDate.Text, out pubDate);

                DateTime expireDate = default(DateTime);
                DateTime.TryParse(tbxExpireDate.Text, out expireDate);


                // Times use "hour:minute". Anything without exactly one colon, or with non-numeric
                // or out-of-range parts, falls back to 00:00 for this comparison.
                int pubHour = 0;
                int pubMinute = 0;

                if (tbxPublishTime.Text.Contains(":"))
                {
                    // Example: "14:05" splits into "14" and "05", which parse to hour 14 and
                    // minute 5.
                    string[] pubTime = tbxPublishTime.Text.Split(':');
                    if (pubTime.Length == 2)
                    {
                        // int.TryParse writes 0 to its out variable when it fails, and both parts
                        // are reset together here, so a valid hour with a bad minute, such as
                        // "10:75", does not keep hour 10 but gives 00:00.
                        if (!int.TryParse(pubTime[0], out pubHour) || !int.TryParse(pubTime[1], out pubMinute) || pubHour < 0 || pubHour > 23 || pubMinute < 0 || pubMinute > 59)
                        {
                            pubHour = 0;
                            pubMinute = 0;
                        }
                    }

                }

                // Only the calendar day of the parsed date is kept, and the typed time replaces
                // its time part. A date text that carried 17:00, combined with "08:30" in the time
                // box, becomes that day at 08:30:00.
                pubDate = new DateTime(pubDate.Year, pubDate.Month, pubDate.Day, pubHour, pubMinute, 0);

                int expHour = 0;
                int expMinute = 0;

                if (tbxExpireTime.Text.Contains(":"))
                {
                    string[] expTime = tbxExpireTime.Text.Split(':');
                    if (expTime.Length == 2)
                    {
                        if (!int.TryParse(expTime[0], out expHour) || !int.TryParse(expTime[1], out expMinute) || expHour < 0 || expHour > 23 || expMinute < 0 || expMinute > 59)
                        {
                            expHour = 0;
                            expMinute = 0;
                        }
                    }

                }

                // The expire moment is built the same way as the publish moment, so both are in
                // the same wall-clock time and the comparison needs no time-zone conversion.
                expireDate = new DateTime(expireDate.Year, expireDate.Month, expireDate.Day, expHour, expMinute, 0);

                // Equal moments are rejected too. Example on one day: publish "14:00" with expire
                // "09:30" fails, and so does "09:30" with "09:30"; publish "09:30" with expire
                // "09:31" passes.
                if (pubDate >= expireDate)
                {
                    lblPublishExpireDateInfo.Visible = true;
                    // The info label gets the localized ordering message and the focus, while the
                    // summary label shows a general warning in the validation-summary style; both
                    // texts come from LocalResourceFile keys.
                    lblPublishExpireDateInfo.Text = Localization.GetString("PublishDatelError", LocalResourceFile);
                    lblPublishExpireDateInfo.Focus();
                    lblSaveSettings.Text = Localization.GetString("SettingVerified.WarningMessage", LocalResourceFile);
                    lblSaveSettings.CssClass = "dnnFormMessage dnnFormValidationSummary";
                    return false;
                }
            }
            

            // Per this check, the Gravity display needs the gallery module at version 6.6.0. If
            // that version is absent, the choice falls back to Lightbox before any setting is
            // read, so GalleryDisplayData and the gallery dispatch further down both see Lightbox.
            if (ddlGalleryDisplayType.SelectedValue == GalleryDisplayTypes.GRAVITY && !GalleryDataAccess.isGalleryVersionInstalled(PortalId,6,6,0))
            {
                ddlGalleryDisplayType.SelectedValue = GalleryDisplayTypes.LIGHTBOX;
                // The change handler is called directly with a null sender and null arguments, so
                // the dependent controls refresh as they would for a user's selection; the handler
                // must therefore not rely on those two arguments.
                ddlGalleryDisplayType_SelectedIndexChanged(null, null);
            }
            
            // An empty token size is written back into the text box as 150, so the TryParse calls
            // further down succeed and the form shows the value that was stored. Other non-numeric
            // text is not replaced, and it leaves the stored size unchanged.
            if (tbTokenWidth.Text == "")
            {
                tbTokenWidth.Text = "150";
            }

            if (tbTokenHeight.Text == "")
            {
                tbTokenHeight.Text = "150";
            }
            


            // howManyToSkip is a scratch integer reused by every numeric field below. Each
            // property is assigned only when its TryParse succeeds, so a blank or non-numeric box
            // keeps the value loaded from storage instead of writing 0, except where a fallback
            // such as 10 or 95 is given.
            int howManyToSkip = 0;

            // The stored portal record is loaded first, or a new one is created when none exists,
            // so fields the form never touches keep their stored values when the record is written
            // back.
            SettingsController.NewsPortalSettings settings = settingsController.GetPortalSettings(PortalId, false);
            if (settings == null)
            {
                settings = new SettingsController.NewsPortalSettings();
            }

            settings.PortalID = PortalId;

            // The module record is looked up through the portal settings. This local variable
            // hides a class field with the same name, and the revert-to-general branch below
            // reaches that field through this.
            SettingsController.NewsModuleSettings moduleSettings = settingsController.GetModuleSettings(settings, ModuleId);

            if (moduleSettings == null)
            {
                moduleSettings = new SettingsController.NewsModuleSettings();
            }

            moduleSettings.ModuleID = ModuleId;


            // Only the first branch stores this settings object, so this assignment matters there
            // alone; the other two branches write the Maps key and the location flag directly
            // through UpdateGooglemapsSettings.
            if (tbGoogleMapsApiKey.Text.Trim().Length > 0)
            {
                settings.GoogleAPIKey = tbGoogleMapsApiKey.Text.Trim();
            }
            else
            {
                settings.GoogleAPIKey = string.Empty;
            }
            
            
            // Exactly one branch runs. The portal-wide branch runs when general settings are being
            // edited or isInitialized is set. Otherwise the instance reverts to portal values when
            // it already uses them or the mode radio is "0", and in every other case it saves its
            // own values.
            if (GetInGeneralSettingsFlag() || isInitialized)
            {
                settings.GoogleAPIKey = tbGoogleMapsApiKey.Text.Trim();
                settings.MapsUserLocationRequest = cbMapsUserLocationRequest.Checked;
                
                                               
                // A first initialization seeds the page title template and its separator; a
                // general-settings save leaves whatever values were loaded.
                if (isInitialized)
                {
                    settings.PageTitleTemplate = "{PostTitle}";
                    settings.TitleItemSeparator = "-";
                }

                // SavePermissions receives null here, where the instance branch passes ModuleId.
                // The three deletions after it clear the portal's author, group and
                // filter-category rows, so the selections written next replace the old rows
                // instead of adding to them.
                SavePermissions(null);
                DataAccess.DeletePortalAuthorItems(PortalId);
                DataAccess.DeletePortalGroupItems(PortalId);
                DataAccess.DeletePortalFilterCategories(PortalId);
                
                // When all authors are shown, the rows deleted above are not rewritten, so no
                // author or group restriction remains stored; otherwise the tree writes the
                // current selection.
                if (cbShowAllAuthors.Checked)
                {
                    settings.ShowAllAuthors = true;
                }
                else
                {
                    settings.ShowAllAuthors = false;
                    groupsAndAuthorsTree.Save(true);
                }

                // Filtering by article ID overrides the category, tag and author filters, which
                // are forced to their show-everything values here. ShowArticles, ShowOnlyEvents
                // and FeaturedArticles are assigned again further down from the form, so for those
                // three the later values win.
                if ((rblFilterArticlesBy.SelectedValue == "filter-by-article"))
                {
                    // FilterByArticlesOpenArticleDetails is assigned only in article mode; in the
                    // other filter modes it keeps its loaded value.
                    settings.FilterByArticlesOpenArticleDetails = cbFilterByArticlesOpenArticleDetails.Checked;

                    try
                    {
                        settings.ShowAllCategories = true;
                        settings.FilterByTags = false;
                        settings.AutoAddChildCategories = false;
                        settings.UseANDOperatorByCategory = false;
                        settings.ShowAllAuthors = true;
                        settings.FeaturedArticles = false;
                        settings.ShowOnlyEvents = false;
                        settings.ShowArticles = false;
                        
                        // The portal's article list is cleared before the insertions, so the
                        // stored list matches the IDs in the hidden field at this moment.
                        settingsController.DelAtricleIDsFromPortalFilter(PortalId);
                        // The hidden field holds IDs joined by dashes, and a value made only of
                        // dashes or spaces counts as empty. Example: "12--40-x" splits into "12",
                        // "40" and "x"; 12 and 40 are inserted and "x" is skipped.
                        if (hfSelectedArticles.Value.Replace("-", "").Trim() != string.Empty)
                        {
                            string[] artIDs = hfSelectedArticles.Value.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (artIDs.Length > 0)
                            {
                                int artID = 0;
                                foreach (string tid in artIDs)
                                {
                                    if (int.TryParse(tid, out artID))
                                    {
                                        settingsController.InsertArticleIDToPortalFilter(PortalId, artID);
                                    }
                                }

                                // artID holds the parse result of the last token only, since a
                                // failed TryParse writes 0. The field is therefore cleared when
                                // the last token is not a number or is 0, even if earlier tokens
                                // were inserted: with "12-x", 12 is stored and the field is
                                // emptied.
                                if (artID == 0)
                                {
                                    hfSelectedArticles.Value = "";
                                }
                            }
                            else
                            {
                                hfSelectedArticles.Value = "";
                            }
                        }
                        else
                        {
                            hfSelectedArticles.Value = "";
                        }
                    }
                    catch (Exception ex) { SavePartFailed(ex, "Saving the portal article filter"); }
                }
                else
                {
                    // Leaving article mode empties the article selection on the form, but the
                    // portal's stored article IDs are not deleted in this branch.
                    hfSelectedArticles.Value = "";
                    try
                    {
                        // All portal tag filters are removed first and are added again only while
                        // tag filtering is checked, so unchecking the box leaves no tag filter
                        // stored.
                        DataAccess.RemoveAllFilterTagsByPortal(PortalId);
                        if (cbFilterArticlesByTags.Checked)
                        {
                            if (hfSelectedTags.Value.Replace("-", "").Trim() != string.Empty)
                            {
                                string[] tagIDs = hfSelectedTags.Value.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (tagIDs.Length > 0)
                                {
                                    int tagID = 0;
                                    foreach (string tid in tagIDs)
                                    {
                                        if (int.TryParse(tid, out tagID))
                                        {
                                            DataAccess.InsertPortalFilterTagByInstance(PortalId, tagID);
                                        }
                                    }

                                    // FilterByTags follows the last token in the same way as artID
                                    // above: it is true only when the final token parsed to a
                                    // non-zero ID. Example: "5-9" stores both IDs and sets true;
                                    // "5-abc" stores 5 but sets false and clears the field.
                                    if (tagID == 0)
                                    {
                                        settings.FilterByTags = false;
                                        hfSelectedTags.Value = "";
                                    }
                                    else
                                    {
                                        settings.FilterByTags = true;
                                    }
                                }
                                else
                                {
                                    settings.FilterByTags = false;
                                    hfSelectedTags.Value = "";
                                }
                            }
                            else
                            {
                                settings.FilterByTags = false;
                                hfSelectedTags.Value = "";
                            }
                        }
                        else
                        {
                            settings.FilterByTags = false;
                            hfSelectedTags.Value = "";
                        }
                    }
                    catch (Exception ex) { SavePartFailed(ex, "Saving the portal tag filter"); }

                    try
                    {
                        // The portal's category links and redirect links are both dropped before
                        // the category choice is read, so when all categories are shown no links
                        // remain.
                        DataAccess.DelCategoryNewsLinksByPortalID(PortalId);
                        DataAccess.DelCategoryRedirectNewsLinksByPortalID(PortalId);
                        if (cbDisplayAllCategories.Checked)
                        {
                            settings.ShowAllCategories = true;
                            settings.AutoAddChildCategories = false;
                            settings.UseANDOperatorByCategory = false;
                        }
                        else
                        {
                            settings.ShowAllCategories = false;
                            settings.AutoAddChildCategories = cbAutoAddCatChilds.Checked;
                            // AutoAddChildCategories is assigned before this call because its
                            // value is passed in; the redirect flag is passed straight from its
                            // checkbox, not from settings.
                            categoryTree.Save(settings.AutoAddChildCategories, true, cbRedirectToAnotherInstance.Checked);
                            settings.UseANDOperatorByCategory = cbUseANDOperatorByCategory.Checked;
                        }
                    }
                    catch (Exception ex) { SavePartFailed(ex, "Saving the portal category links"); }
                }

                settings.FilterByCustomFields = cbFilterByCustomFields.Checked;
                


                // FilterByArticleID comes from the same radio that chose the branch above, so the
                // flag and the stored article list stay consistent.
                settings.FilterByArticleID = rblFilterArticlesBy.SelectedValue == "filter-by-article";
                
                // The radio values map as follows: "articles-and-events" sets both flags, "1"
                // shows events only, and any other value shows articles only.
                if (rblFilterContent.SelectedValue == "articles-and-events")
                {
                    settings.ShowArticles = true;
                    settings.ShowOnlyEvents = true;
                }
                else if (rblFilterContent.SelectedValue == "1")
                {
                    settings.ShowArticles = false;
                    settings.ShowOnlyEvents = true;
                }
                else
                {
                    settings.ShowArticles = true;
                    settings.ShowOnlyEvents = false;
                }


                settings.PastEventsLimit = rblLimitBackEvents.SelectedValue;
                if (int.TryParse(tbPastEventLimit.Text, out howManyToSkip))
                {
                    settings.PastEventsLimitDays = howManyToSkip;
                }
                

                // A bound category takes its ID from the dropdown, or -1 when the value is not an
                // integer. Binding also forces the show-all-categories flags, overriding the
                // category choice made above; an unchecked box stores -1.
                if (cbBoundModuleToCategory.Checked)
                {
                    if (int.TryParse(ddlCatogoryBound.SelectedValue, out howManyToSkip))
                    {
                        settings.ModuleBoundToCategory = howManyToSkip;
                    }
                    else
                    {
                        settings.ModuleBoundToCategory = -1;
                    }
                    settings.ShowAllCategories = true;
                    settings.AutoAddChildCategories = false;
                    settings.UseANDOperatorByCategory = false;
                }
                else
                {
                    settings.ModuleBoundToCategory = -1;
                }

                settings.QueryPermissionsPerArticles = cbQueryPermissionsPerArticles.Checked;
                settings.QueryModulePermissions = cbQueryModulePermissions.Checked;
                settings.UserCanEditOnlyTheirArticles = cbAuthorsEditOwnArticles.Checked;
                settings.ShowDocumentsWithoutPermissions = cbShowDocumentsWithoutPermissions.Checked;
                settings.PreventArticleDeletion = cbPreventArticleDeletion.Checked;

                settings.ControlBarInArticleList = cbControlBarInArticleList.Checked;
                settings.ControlBarInArticleDetails = cbControlBarInArticleDetails.Checked;
                settings.CategoryInArticleLink = cbCategoryInArticleLink.Checked;
                settings.ArticleRating = cbArticleRating.Checked;

                settings.EnableArticleVoting = cbEnableArticleVoting.Checked;
                // The selected workflow item must exist and hold an integer value. Convert.ToInt32
                // throws on other text, and nothing here catches that, so the exception leaves
                // SaveSettings before the settings are stored.
                settings.WorkflowId = Convert.ToInt32(ddlWorkflowSelect.SelectedItem.Value);
                
                settings.EnableTwitter = cbTwitterSocialSharing.Checked;
                // Access tokens and secrets are taken from hidden fields, so they are stored as
                // the page posted them back, whether or not sharing is enabled.
                settings.TwitterAccessToken = hfTwitterAccessToken.Value;
                settings.TwitterAccessSecret = hfTwitterAccessSecret.Value;

                settings.EnableFacebook = cbFaceookSocialSharing.Checked;
                settings.FacebookAccessToken = hfFacebookAccessToken.Value;
                
                // An empty account choice leaves the stored posting target unchanged; "wall" and
                // every other value are stored exactly as selected.
                if (ddlFacebookAccounts.SelectedValue != "")
                {
                    if (ddlFacebookAccounts.SelectedValue == "wall")
                    {
                        settings.FacebookPostToIDAndToken = "wall";
                    }
                    else
                    {
                        settings.FacebookPostToIDAndToken =  ddlFacebookAccounts.SelectedValue;
                    }
                }

                
                settings.EnableJournal = cbEnableJournalAddArticle.Checked;
                settings.EnableJournalComment = cbEnableJournalAddComment.Checked;

                // The checkbox list is read by position: items 0 to 3 map to title, subtitle,
                // summary and image. The list must hold at least four items in this order, or the
                // indexer throws.
                settings.PostTitleToJournal = cblJournaPostingInfo.Items[0].Selected;
                settings.PostSubtitleToJournal = cblJournaPostingInfo.Items[1].Selected ;
                settings.PostSummaryToJournal= cblJournaPostingInfo.Items[2].Selected ;
                settings.PostImageToJournal = cblJournaPostingInfo.Items[3].Selected ;
                // The activity dropdowns here, and the Twitter, Facebook and LinkedIn ones below,
                // must hold integer strings; Convert.ToInt32 throws on other text, and no catch
                // surrounds these lines.
                settings.ModuleToOpenUserActivity = Convert.ToInt32(ddlOpenDetailsFromUserJurnal.SelectedValue);
                settings.ModuleToOpenGroupActivity = Convert.ToInt32(ddlOpenDetailsFromGroupJurnal.SelectedValue);

                settings.IsSocialInstance = cbIsSocialInstance.Checked;

                settings.ModuleToOpenTwitterDetails = Convert.ToInt32(ddlOpenDetailsFromTwitter.SelectedValue);
                settings.ModuleToOpenFacebookDetails = Convert.ToInt32(ddlOpenDetailsFromFacebook.SelectedValue);

                settings.EnableLinkedIn = cbLinkedInSocialSharing.Checked;
                settings.LinkedInAccessToken = hfLinkedInAccessToken.Value;
                // As with Facebook, an empty LinkedIn account choice keeps the stored target.
                if (ddlLinkedInAccounts.SelectedValue != "")
                {
                    settings.LinkedInPostToID = ddlLinkedInAccounts.SelectedValue;
                }
                
                settings.ModuleToOpenLinkedInDetails = Convert.ToInt32(ddlOpenDetailsFromLinkedIn.SelectedValue);
                settings.EnableRelatedArticles = cbEnableRelatedArticles.Checked;

                if (int.TryParse(tbNumOfRelatedArticles.Text, out howManyToSkip))
                {
                    settings.NumberOfRelatedArticles = howManyToSkip;
                }
                settings.RelatedArticlesSorting = ddlRelatedArticlesSorting.SelectedValue;

                FilterRelatedArticlesBy fltrRelArtBy;
                // A radio value that does not name a FilterRelatedArticlesBy member leaves the
                // stored choice unchanged instead of failing.
                if (StringHelpers.TryParseEnum<FilterRelatedArticlesBy>(rblFilterRelatedArticles.SelectedValue, out fltrRelArtBy))
                {
                    settings.FilterRelatedArticlesBy = fltrRelArtBy;
                }

                // With paging on, the type comes from the radio, whose value must be an integer,
                // and only classic pagination reads the pager-links box, falling back to 10. Any
                // other type stores 10. With paging off, the type resets to classic and the link
                // count to 10.
                if (cbShowPaging.Checked)
                {
                    settings.ShowPaging = true;
                    settings.MainNewsPaginationType = (MainNewsPaginationType)Convert.ToInt32(rblPaginationType.SelectedValue);
                    if (settings.MainNewsPaginationType == MainNewsPaginationType.ClassicalPagination)
                    {
                        if (int.TryParse(tbNumberOfPagerLinks.Text, out howManyToSkip))
                        {
                            settings.NumberOfPagerLinks = howManyToSkip;
                        }
                        else
                        {
                            settings.NumberOfPagerLinks = 10;
                        }
                    }
                    else
                    {
                        settings.NumberOfPagerLinks = 10;
                    }
                }
                else
                {
                    settings.ShowPaging = false;
                    settings.MainNewsPaginationType = MainNewsPaginationType.ClassicalPagination;
                    settings.NumberOfPagerLinks = 10;
                }

                settings.HideUnlocalizedItems = cbHideUnlocalizedItems.Checked;

                settings.DynamicModuleConatinerTitle = cbDynamicModuleConatinerTitle.Checked;



                if (int.TryParse(tbNumberOfPosts.Text, out howManyToSkip))
                {
                    settings.NumberOfPosts = howManyToSkip;
                }

                                
                settings.CustomResxFolder = ddlCustomResxFolder.SelectedValue;

                if (int.TryParse(tbImageThumbHeight.Text, out howManyToSkip))
                {
                    settings.ThumbImageHeight = howManyToSkip;
                }

                if (int.TryParse(tbImageThumbWidth.Text, out howManyToSkip))
                {
                    settings.ThumbImageWidth = howManyToSkip;
                }

                if (int.TryParse(tbMainImageHeight.Text, out howManyToSkip))
                {
                    settings.MainImageHeight = howManyToSkip;
                }

                if (int.TryParse(tbMainImageWidth.Text, out howManyToSkip))
                {
                    settings.MainImageWidth = howManyToSkip;
                }


                if (int.TryParse(tbNumberOfPostColumns.Text, out howManyToSkip))
                {
                    settings.PostColumns = howManyToSkip;
                }

                if (int.TryParse(tbxColumnWidth.Text, out howManyToSkip))
                {
                    settings.ColumnWidth = howManyToSkip;
                }

                settings.ArticleListTheme = ddlArticleListTemplate.SelectedValue;
                settings.ArticleListTemplate  = ddlArticleListTheme.SelectedItem.Text;
                settings.ArticleDetailsTheme = ddlArticleDetailsTemplate.SelectedValue;
                settings.ArticleDetailsTemplate = ddlArticleDetailsTheme.SelectedItem.Text;
                

                // The two folders come from the theme dropdowns' values; the template-group lookup
                // below joins each folder with its theme name, so these must be assigned first.
                settings.TemplatesFolder = ddlArticleListTheme.SelectedValue;
                settings.TemplatesFolderDetails = ddlArticleDetailsTheme.SelectedValue;
                settings.CommentsTheme = ddlArticleCommentsTheme.SelectedValue;
                settings.ListDocumentsTemplate = ddlListDocumentsTemplate.SelectedValue;
                settings.ListLinksTemplate = ddlListLinksTemplate.SelectedValue;
                settings.ListRelatedArticlesTemplate = ddlListRelatedArticlesTemplate.SelectedValue;
                settings.ListCommentsTemplate = ddlListCommentsTemplates.SelectedValue;

                settings.DetailsDocumentsTemplate = ddlDetailsDocumentsTemplate.SelectedValue;
                settings.DetailsLinksTemplate = ddlDetailsLinksTemplate.SelectedValue;
                settings.DetailsRelatedArticlesTemplate = ddlDetailsRelatedArticlesTemplate.SelectedValue;



                // Template groups are resolved from the files on disk: the theme folder (an
                // app-absolute path), then the list or details theme. This must run after
                // those properties are assigned above.
                settings.ArticleListTemplateGroup = Themes.getFileTemplateGroup(Server.MapPath(settings.TemplatesFolder + @"/" + settings.ArticleListTheme));
                settings.ArticleDetailsTemplateGroup = Themes.getFileTemplateGroup(Server.MapPath(settings.TemplatesFolderDetails + @"/" + settings.ArticleDetailsTheme));


                settings.OpenInTab = ddlOpenDetails.SelectedValue;






                if (int.TryParse(tbTotalNumberOfPosts.Text, out howManyToSkip))
                {
                    settings.TotalNumberOfPosts = howManyToSkip;
                }


                int orderByCustomFieldId;
                

                // A numeric dropdown value means ordering by a custom field: "17" stores
                // OrderPosts "custom-field" with field ID 17. Any non-numeric value is stored as
                // the order name, and the field ID is cleared.
                if (int.TryParse(ddlOrderPostsBy.SelectedValue, out orderByCustomFieldId))
                {
                    settings.OrderPosts = "custom-field";
                    settings.OrderByCustomFieldID = orderByCustomFieldId;
                }
                else
                {
                    settings.OrderPosts = ddlOrderPostsBy.SelectedValue;
                    settings.OrderByCustomFieldID = null;
                }
                settings.OrderPostsType = ddlAscOrder.SelectedValue;


                // The range is reset to null first, so it is stored only when the radio is "1" and
                // the box holds a positive Int16. Example: "30" stores 30, while "0", "-5" or
                // "40000" (beyond Int16) store null.
                settings.RestrictionByDateRange = null;
                Int16 rangedays;
                if (rblRestrictionByDateRange.SelectedValue == "1" && Int16.TryParse(tbxRestrictionByDateRange.Text, out rangedays) && rangedays > 0)
                {
                    settings.RestrictionByDateRange = rangedays;
                }



                settings.FeaturedArticles = cbFeaturedArticles.Checked;
                // A featured-only list never also pins featured items on top; FeaturedOnTop is
                // read from its checkbox only when FeaturedArticles is off.
                if (cbFeaturedArticles.Checked)
                {
                    settings.FeaturedOnTop = false;
                }
                else
                {
                    settings.FeaturedOnTop = cbFeaturedOnTop.Checked;
                }

                // The comments radio drives two flags: "fbcomments" sets AllowComments here, and
                // "writtencomments" sets ShowWrittenComments further down; any other value leaves
                // both false.
                if (rblCommentsSettings.SelectedValue == "fbcomments")
                {
                    settings.AllowComments = true;
                }
                else
                {
                    settings.AllowComments = false;
                }
                settings.ArticleCommentsTemplate = ddlArticleCommentsTheme.SelectedValue;
                settings.EnableCAPTCHA = cbEnableCAPTCHA.Checked;
                settings.ApproveComments = cbModerateComments.Checked;

                settings.ShowCommentsGDPRComplianceAgreement = cbShowCommentsGDPRComplianceAgreement.Checked;
                if (int.TryParse(rblCommentsSortingOrder.SelectedValue, out howManyToSkip))
                {
                    settings.CommentsSortingOrder = howManyToSkip;
                }
                if (int.TryParse(tbCommentsPageSize.Text, out howManyToSkip))
                {
                    settings.CommentsPageSize = howManyToSkip;
                }

                // The portal's forum category links are deleted on every save of this branch; they
                // are written again only when forum comments are chosen with per-category
                // selection.
                SimpleForumIntegratinDataDB.DelCategoryNewsLinksByPortalID(PortalId);
                
                if (rblCommensSource.SelectedValue == "SimpleForum" && ddlSimpleForumDefaultCategory.SelectedValue != null)
                {
                    settings.SimpleForumDefaultCategory = Convert.ToInt32(ddlSimpleForumDefaultCategory.SelectedValue);
                    if (ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue != null)
                    {
                        // The dropdown value has the form "tab:module": the text after the first
                        // colon is the module ID and the text before it is the tab ID. Example:
                        // "55:310" gives module 310 on tab 55.
                        settings.SimpleForumModuleIdToOpenTopic = Convert.ToInt32(ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue.Substring(ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue.IndexOf(":") + 1));
                        settings.SimpleForumTabIdToOpenTopic = Convert.ToInt32(ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue.Substring(0, ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue.IndexOf(":")));
                    }
                    if (cbSimpleForumModuleModulesByCategory.Checked)
                    {
                        forumCategoryTree.Save(false, true, true);
                        settings.SimpleForumAllCategoriesDefault = false;
                    }
                    else
                    {
                        settings.SimpleForumAllCategoriesDefault = true;
                    }
                }
                else
                {
                    // Any other comments source resets the forum module and tab to 0, clears the
                    // default category and marks all categories as the default.
                    settings.SimpleForumModuleIdToOpenTopic = 0;
                    settings.SimpleForumTabIdToOpenTopic = 0;
                    settings.SimpleForumDefaultCategory = null;
                    settings.SimpleForumAllCategoriesDefault = true;
                }

                settings.RSSUrl = tbRSSUrl.Text;
                if (int.TryParse(tbRSSNumberOfArticles.Text, out howManyToSkip))
                {
                    settings.RSSNumberOfArticles = howManyToSkip;
                }
                if (int.TryParse(tbRSSNumberOfCharactersInRSS.Text, out howManyToSkip))
                {
                    settings.RSSNumberOfCharacters = howManyToSkip;
                }

                settings.InsertImageIntoRSS = cbRSSSInsertImageIntoSummary.Checked;
                settings.ShowRSSLink = cbRSSShowLink.Checked;
                settings.StripRSSHtml = cbStripRSSHtml.Checked;

                settings.AddFacebookInstantArticleInRss = cbAddFacebookInstantArticleInRss.Checked;
                
                // "shrink" saves ShrinkThumb true, any other choice saves false. The same holds for
                // ShrinkMain below.
                if (rblArticleListImageResizeMethod.SelectedValue != "shrink")
                {
                    settings.ShrinkThumb = false;
                }
                else
                {
                    settings.ShrinkThumb = true;
                }

                if (rblArticleDetailsImageResizeMethod.SelectedValue != "shrink")
                {
                    settings.ShrinkMain = false;
                }
                else
                {
                    settings.ShrinkMain = true;
                }

                // SimpleForumDefaultCategory is assigned again by the same condition and
                // conversion as above, so this block leaves its value as it was.
                if (rblCommensSource.SelectedValue == "SimpleForum" && ddlSimpleForumDefaultCategory.SelectedValue != null)
                {
                    settings.SimpleForumDefaultCategory = Convert.ToInt32(ddlSimpleForumDefaultCategory.SelectedValue);
                }
                else
                {
                    settings.SimpleForumDefaultCategory = null;
                }



                if (int.TryParse(tbTokenWidth.Text, out howManyToSkip))
                {
                    settings.TokenWidth = howManyToSkip;
                }

                if (int.TryParse(tbTokenHeight.Text, out howManyToSkip))
                {
                    settings.TokenHeight = howManyToSkip;
                }

                settings.TokenCSSClass = rblCSSClassPosition.SelectedValue;

                settings.TokenLightBox = cbTokenLighbox.Checked;
                settings.TokenTitle = cbTokenTitle.Checked;
                settings.TokenDescription = cbTokenDescription.Checked;

                // For tokens the mapping is direct: "2" (crop) saves TokenResizeCrop true.
                if (rblTokenImageResizeMethod.SelectedValue == "2")
                {
                    settings.TokenResizeCrop = true;
                }
                else
                {
                    settings.TokenResizeCrop = false;
                }



                // Publish date modes: type 0 stores no value, the explicit-date type stores a full
                // date and time, and every other type stores only a time of day. A dropdown value
                // that is not a byte becomes type 0.
                byte val = 0;

                byte.TryParse(ddlPublishDateSettings.SelectedValue, out val);

                settings.PublishDateValueType = val;

                if (settings.PublishDateValueType == 0)
                {
                    settings.PublishDateValue = null;
                }
                else if (settings.PublishDateValueType == (byte)PublishDateTypeEnum.SelectedDate)
                {
                    // TryParse replaces this starting value, and the validation at the top ensures
                    // that it succeeds in this mode. If the parsed date lies outside the SQL
                    // datetime range, it is stored as parsed, without the typed time or the UTC
                    // conversion.
                    DateTime dPubl = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0);

                    if (DateTime.TryParse(tbxPublishDate.Text, out dPubl) && dPubl <= SqlDateTime.MaxValue && dPubl >= SqlDateTime.MinValue)
                    {
                        // Here the fallback time is 00:01, not the 00:00 used by the ordering
                        // check at the top. Example: "9" or "24:00" gives 00:01, while "09:15"
                        // gives 09:15.
                        int hour = 0, minute = 1;
                        if (tbxPublishTime.Text.Contains(":"))
                        {
                            string[] Time = tbxPublishTime.Text.Split(':');
                            if (Time.Length == 2)
                            {
                                if (!int.TryParse(Time[0], out hour) || !int.TryParse(Time[1], out minute) || hour < 0 || hour > 23 || minute < 0 || minute > 59)
                                {
                                    hour = 0;
                                    minute = 1;
                                }
                            }

                        }

                        // The typed time is taken as portal-local time and converted to UTC
                        // through the portal's time zone, and the kind is then reset to
                        // Unspecified. Example: in a zone two hours ahead of UTC, 10:00 is stored
                        // as 08:00.
                        dPubl = new DateTime(dPubl.Year, dPubl.Month, dPubl.Day, hour, minute, 0, DateTimeKind.Unspecified);
                        dPubl = TimeZoneInfo.ConvertTimeToUtc(dPubl, PortalSettings.TimeZone);
                        dPubl = DateTime.SpecifyKind(dPubl, DateTimeKind.Unspecified);

                        
                    }

                    settings.PublishDateValue = dPubl;

                   
                }
                else
                {
                    // Relative modes keep only a time of day, anchored on the first of January
                    // 2000, so the UTC offset applied is the one the portal's zone had on that
                    // day, not on the day of the save.
                    DateTime timeOfDay = new DateTime(2000, 1, 1, 0, 0, 0);
                    int hour = 0, minute = 1;
                    if (tbxPublishTime.Text.Contains(":"))
                    {
                        string[] Time = tbxPublishTime.Text.Split(':');
                        if (Time.Length == 2)
                        {
                            if (!int.TryParse(Time[0], out hour) || !int.TryParse(Time[1], out minute) || hour < 0 || hour > 23 || minute < 0 || minute > 59)
                            {
                                hour = 0;
                                minute = 1;
                            }
                        }

                    }
                    timeOfDay = new DateTime(timeOfDay.Year, timeOfDay.Month, timeOfDay.Day, hour, minute, 0, DateTimeKind.Unspecified);
                    // Unlike the explicit-date path, the UTC kind returned by ConvertTimeToUtc is
                    // kept here. Example: 08:30 in a zone one hour ahead of UTC on the anchor day
                    // is stored as 07:30.
                    timeOfDay = TimeZoneInfo.ConvertTimeToUtc(timeOfDay, PortalSettings.TimeZone);


                    settings.PublishDateValue = timeOfDay;
                }


                // The expire type is parsed the same way as the publish type; a value that is not
                // a byte gives type 0, which takes the days-to-add path below.
                val = 0;
                byte.TryParse(ddlExpireDateSettings.SelectedValue, out val);

                settings.ExpireDateValueType = val;

                if (settings.ExpireDateValueType == (byte)ExpireDateTypeEnum.SelectedDate)
                {
                    // An explicit expire date still stores 1000 as its days-to-add value. The date
                    // itself is built like the publish date, with the same 00:01 fallback and the
                    // same conversion from the portal zone to UTC.
                    settings.ExpireDateValueToAdd = 1000;

                    DateTime dExp = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0);

                    if (DateTime.TryParse(tbxExpireDate.Text, out dExp) && dExp <= SqlDateTime.MaxValue && dExp >= SqlDateTime.MinValue)
                    {
                        int hour = 0, minute = 1;
                        if (tbxExpireTime.Text.Contains(":"))
                        {
                            string[] Time = tbxExpireTime.Text.Split(':');
                            if (Time.Length == 2)
                            {
                                if (!int.TryParse(Time[0], out hour) || !int.TryParse(Time[1], out minute) || hour < 0 || hour > 23 || minute < 0 || minute > 59)
                                {
                                    hour = 0;
                                    minute = 1;
                                }
                            }

                        }

                        dExp = new DateTime(dExp.Year, dExp.Month, dExp.Day, hour, minute, 0, DateTimeKind.Unspecified);
                        dExp = TimeZoneInfo.ConvertTimeToUtc(dExp, PortalSettings.TimeZone);
                        dExp = DateTime.SpecifyKind(dExp, DateTimeKind.Unspecified);

                        

                    }

                    settings.ExpireDateValue = dExp;
                }
                else
                {
                    int daystoadd = 1000;
                    // int.TryParse writes 0 when the box does not hold an integer, so the 1000
                    // starting value is replaced and such input stores 0 days. Relative modes
                    // clear the date value.
                    int.TryParse(tbxExpireDateDaysToAdd.Text, out daystoadd);
                    settings.ExpireDateValueToAdd = daystoadd;
                    settings.ExpireDateValue = null;
                }


                settings.CategoriesSelectionExpanded = cbCategoriesSelectionExpanded.Checked;

                // The radio value is cast straight to the enum. It must be an integer string, and
                // an integer with no matching member is stored as it is.
                settings.EventsAddEditFormDefault = (EventsAddEditFormDefault)(Convert.ToInt32(rblEventsAddEditFormDefault.SelectedValue));

                settings.AutomaticallySetMainArticleImage = cbAutomaticallySetMainArticleImage.Checked;
                settings.AutomaticallyDisplayGalleryInArticle = cbAutomaticallyDisplayGalleryInArticle.Checked;
                // This flag is stored as the opposite of its checkbox: a checked box stores false.
                settings.DisplayMainArticleImageInGallery = !cbDisplayMainArticleImageInGallery.Checked;
                // Only "1" means descending order; every other value stores ascending.
                settings.GalleryOrderByDesc = ddlGalleryOrderBy.SelectedValue == "1";

                // TinyMCE stores no character limits (0). Any other editor choice is stored as the
                // Telerik editor, whose two limits come from ConvertToIntSql and are 0 when it
                // reports failure.
                if (rblTextEditorType.SelectedValue == ((int)TextEditorType.tinymce4_htmleditorprovider).ToString())
                {
                    settings.TextEditorType = TextEditorType.tinymce4_htmleditorprovider;
                    settings.TextEditorMaxChar = 0;
                    settings.TextEditorArticleMaxChar = 0;
                }
                else
                {
                    settings.TextEditorType = TextEditorType.telerikEditor;
                    if (StringHelpers.ConvertToIntSql(tbxTextEditorMaxChar.Text, out howManyToSkip))
                    {
                        settings.TextEditorMaxChar = howManyToSkip;
                    }
                    else
                    {
                        settings.TextEditorMaxChar = 0;
                    }
                    if (StringHelpers.ConvertToIntSql(tbxTextEditorArticleMaxChar.Text, out howManyToSkip))
                    {
                        settings.TextEditorArticleMaxChar = howManyToSkip;
                    }
                    else
                    {
                        settings.TextEditorArticleMaxChar = 0;
                    }
                }
                
                settings.DirectPublishDefaultState = (DirectPublishState)(Convert.ToInt32(rblDirectPublishDefaultState.SelectedValue));
                settings.EnableThemeChange = cbThemeChanging.Checked;
                

                if (int.TryParse(tbStartingArticleNumber.Text, out howManyToSkip))
                {
                    settings.StaringArticle = howManyToSkip;
                }

                
                settings.ShowInAllModules = cbAllModules.Checked;


                settings.OpenLinksInPage = ddlOpenDetailsPage.SelectedValue;

                
                if (int.TryParse(tbLimitSubTitle.Text, out howManyToSkip))
                {
                    settings.SubtitleLimit = howManyToSkip;
                }
                settings.ShowCommentsRating = cbShowCommentsRating.Checked;
                settings.ShowThreadedComments = cbShowThreadedComments.Checked;
                settings.ShowCommentsFromAllPortals = cbShowCommentsFromAllPortals.Checked;
                settings.CommentsAvatarProvider = rblCommentsAvatarSource.SelectedValue;

                settings.EnablePaidContent = cbEnablePaidContent.Checked;
                settings.ShowCommentsOnPaidContent = cbShowCommentsOnPaidContent.Checked;
                settings.ShowImageGalleryOnPaidContent = cbShowImageGalleriesOnPaidContent.Checked;

                if (int.TryParse(tbLimitTitle.Text, out howManyToSkip))
                {
                    settings.LimitTitleCharacters = howManyToSkip;
                }

                if (int.TryParse(tbLimitSummary.Text, out howManyToSkip))
                {
                    settings.LimitSummaryCharacters = howManyToSkip;
                }

                settings.AllowArticleComments = cbAllowArticleComments.Checked;
                settings.ResizeUploadImage = cbUploadImageResize.Checked;

                if (int.TryParse(tbUploadImageWidth.Text, out howManyToSkip))
                {
                    settings.ImageResizeWidth = howManyToSkip;
                }
                if (int.TryParse(tbUploadImageHeight.Text, out howManyToSkip))
                {
                    settings.ImageResizeHeight = howManyToSkip;
                }
                                
                
                if (rblCommentsSettings.SelectedValue == "writtencomments")
                {
                    settings.ShowWrittenComments = true;
                }
                else
                {
                    settings.ShowWrittenComments = false;
                }

                settings.ArticleDisplayControl = ddlSelectArticleDisplayView.SelectedValue;
                // A display style is stored only when its value contains an asterisk; every other
                // value stores an empty string.
                if (ddlArticleDetailsDisplayStyle.SelectedValue.Contains("*"))
                {
                    settings.ArticleDetailsDisplayStyle = ddlArticleDetailsDisplayStyle.SelectedValue;
                }
                else
                {
                    settings.ArticleDetailsDisplayStyle = string.Empty;
                }
                if (ddlArticleListDisplayStyle.SelectedValue.Contains("*"))
                {
                    settings.ArticleListDisplayStyle = ddlArticleListDisplayStyle.SelectedValue;
                }
                else
                {
                    settings.ArticleListDisplayStyle = string.Empty;
                }
                settings.DisplayAsTable = cbDispalayAsTable.Checked;

                settings.UserCanSeeOnlyTheirGalleries = cbUserCanSeeOnlyTheirGalleries.Checked;
                settings.UserCanSeeOnlyTheirImages = cbUserCanOnlySeeTheirOwnImages.Checked;
                
                if (int.TryParse(tbArticleLimit.Text, out howManyToSkip))
                {
                    settings.ArticleLimit = howManyToSkip;
                }

                settings.CommentsSource = rblCommensSource.SelectedValue;

                settings.PassCategoryID = cbPassCategoryID.Checked;
                settings.OpenCategoryFirstArticle = cbOpenCategoryFirstArticle.Checked;
                settings.OpenFirstArticleByDate = cbOpenFirstArticleByDate.Checked;

                settings.EnableWebpImages = cbEnableWebpImages.Checked;
                // WebP quality falls back to 95 when the box does not hold an integer, so the
                // stored value is replaced rather than kept.
                if (int.TryParse(tbWebpImageQuality.Text, out howManyToSkip))
                {
                    settings.WebpImageQuality = howManyToSkip;
                }
                else
                {
                    settings.WebpImageQuality = 95;
                }
                settings.IsModuleSearchable = cbDNNSearchIntegration.Checked;

                settings.GetAlreadyIndexedContent = cbGetAlreadyIndexedContent.Checked;
                
                
                settings.OpenCategoryArticleIfThereIsOnlyOne = cbOpenCategoryFirstArticleIfMorethanOne.Checked;
                settings.OpenArticleByDateIfThereIsOnlyOne = cbOpenFirstArticleByDateIfMorethanOne.Checked;
                settings.OpenFirstArticle = cbOpenFirstArticle.Checked;
                settings.UserIDInLink = cbUserIDInLink.Checked;
                settings.AdminFuturePostsVisible = cbAdminFuturePostsVisible.Checked;
                settings.ReplaceDNNTokens = cbReplaceDNNTokens.Checked;

                settings.OpenArticleLinkInListMode = cbOpenArticleLinkInListMode.Checked;

                settings.OverrideOnlyFiltersPassedByQueryString = cbOverrideOnlyFiltersPassedByQueryString.Checked;
                settings.ReplaceDNNSharpMyTokens = cbReplaceDNNSharpMyTokens.Checked;
                settings.RedirectToAnotherInstance = cbRedirectToAnotherInstance.Checked;


                settings.AuthorsCanEditTheirOwnProfile = cbAuthorsCanEditThierProfile.Checked;
                settings.AuthorsCanEditTheirOwnGroup = cbAuthorsCanEditThierGroup.Checked;

                settings.ShowAuthorsProfile = cbShowAuthorProfiles.Checked;
                settings.ShowAuthorsGroupProfile = cbShowAuthorGroupProfiles.Checked;

                settings.EnableAuthorAliases = cbEnableAuthorAlias.Checked;

                settings.ContactEmailByArticle = cbContactEmailByArticle.Checked;
                settings.AuthorProfileUseHtmlEditor = cbAuthorProfileUseHtmlEditor.Checked;
                // An unchecked CC box clears the stored addresses; its hidden text box still
                // holds them.
                settings.CCEmailsForAuthors = cbCCEmailsForAuthors.Checked ? tbCCEmailsForAuthors.Text.Trim() : string.Empty;

                // Each contact-form field follows one rule: a required field forces its visible
                // checkbox on, on the form as well as in storage, so no field is ever stored as
                // required but hidden.
                settings.ContactFormCompanyRequired = cbContactFormCompanyRequired.Checked;
                if (cbContactFormCompanyRequired.Checked)
                {
                    cbContactFormCompanyVisible.Checked = true;
                }
                settings.ContactFormCompanyVisible = cbContactFormCompanyVisible.Checked;

                settings.ContactFormStreetRequired = cbContactFormStreetRequired.Checked;
                if (cbContactFormStreetRequired.Checked)
                {
                    cbContactFormStreetVisible.Checked = true;
                }
                settings.ContactFormStreetVisible = cbContactFormStreetVisible.Checked;

                settings.ContactFormCityRequired = cbContactFormCityRequired.Checked;
                if (cbContactFormCityRequired.Checked)
                {
                    cbContactFormCityVisible.Checked = true;
                }
                settings.ContactFormCityVisible = cbContactFormCityVisible.Checked;

                settings.ContactFormRegionRequired = cbContactFormRegionRequired.Checked;
                if (cbContactFormRegionRequired.Checked)
                {
                    cbContactFormRegionVisible.Checked = true;
                }
                settings.ContactFormRegionVisible = cbContactFormRegionVisible.Checked;

                settings.ContactFormCountryRequired = cbContactFormCountryRequired.Checked;
                if (cbContactFormCountryRequired.Checked)
                {
                    cbContactFormCountryVisible.Checked = true;
                }
                settings.ContactFormCountryVisible = cbContactFormCountryVisible.Checked;

                settings.ContactFormPostalCodeRequired = cbContactFormPostalCodeRequired.Checked;
                if (cbContactFormPostalCodeRequired.Checked)
                {
                    cbContactFormPostalCodeVisible.Checked = true;
                }
                settings.ContactFormPostalCodeVisible = cbContactFormPostalCodeVisible.Checked;

                settings.ContactFormTelephoneRequired = cbContactFormTelephoneRequired.Checked;
                if (cbContactFormTelephoneRequired.Checked)
                {
                    cbContactFormTelephoneVisible.Checked = true;
                }
                settings.ContactFormTelephoneVisible = cbContactFormTelephoneVisible.Checked;

                settings.ContactFormMobileRequired = cbContactFormMobileRequired.Checked;
                if (cbContactFormMobileRequired.Checked)
                {
                    cbContactFormMobileVisible.Checked = true;
                }
                settings.ContactFormMobileVisible = cbContactFormMobileVisible.Checked;

                settings.ContactFormWebsiteRequired = cbContactFormWebsiteRequired.Checked;
                if (cbContactFormWebsiteRequired.Checked)
                {
                    cbContactFormWebsiteVisible.Checked = true;
                }
                settings.ContactFormWebsiteVisible = cbContactFormWebsiteVisible.Checked;

                settings.ContactFormAddArticleUrl = cbContactFormAddArticleUrl.Checked;
                settings.ContactFormEnableCaptcha = cbContactFormEnableCaptcha.Checked;

                settings.ContactFormTermsAndConditionsAgreement = cbContactFormTermsAndConditionsAgreement.Checked;
                settings.ContactFormEmailUseAgreement = cbContactFormEmailUseAgreement.Checked;
                settings.ContactFormAddArticleTitleToSubject = cbContactFormAddArticleTitleToSubject.Checked;


                settings.ImportedRSSShowAsLink = cbImportedRSSASLink.Checked;
                settings.OpenRSSLinksInNewWindow = cbOpenRssLinksInNewWindow.Checked;


                settings.AddLinkToOriginalRSS = cbAddLinkToOrigitalText.Checked;

                settings.AddCanonicalToOriginalRSSLink = cbAddCanonicalToOriginalRSSLink.Checked;
                
                settings.RSSArticleData = rblRssArticleDetailsData.SelectedValue;
                

                if (int.TryParse(tbJpegThumbnailQuality.Text, out howManyToSkip))
                {
                    settings.ArticleImageJpegQuality = howManyToSkip;
                }

                settings.CropResizeMode = (CropResizeMode)(Convert.ToInt32(rblCropResizeMode.SelectedValue));
                

                settings.RssShowArticleImage = cbRSSShowArticleImages.Checked;

                // An empty Facebook app ID, Facebook user ID or Disqus ID is replaced by one fixed
                // default string. The string is also written back into the text box, so the form
                // shows what was stored.
                if (tbFacebookAppID.Text == "")
                {
                    tbFacebookAppID.Text = "lanravexnewswithjquerryandwithusers";
                }
                settings.FacebookID = tbFacebookAppID.Text;
                settings.FacebookNumOfComments = tbFacebookNumberOfComments.Text;
                settings.FacebookColorScheme = ddlFacebookCommentsTheme.SelectedValue;


                if (tbFacebookUserID.Text == "")
                {
                    tbFacebookUserID.Text = "lanravexnewswithjquerryandwithusers";
                }
                settings.FacebookUserID = tbFacebookUserID.Text;

                if (tbDisqusID.Text == "")
                {
                    tbDisqusID.Text = "lanravexnewswithjquerryandwithusers";
                }
                settings.DisqusID = tbDisqusID.Text;

                settings.DisqusOnline = cbDisqusOnline.Checked;

                int galCatID;
                // A non-numeric gallery category choice is replaced by the portal's default news
                // gallery category, which GetOrCreateDefaultNewsGalleryCategoryID creates when it
                // is missing.
                if (!int.TryParse(ddlNewsGalleryCategorySettings.SelectedValue, out galCatID))
                {
                    settings.GalleryCategoryID = GalleryDataAccess.GetOrCreateDefaultNewsGalleryCategoryID(PortalId);
                }
                else
                {
                    settings.GalleryCategoryID = galCatID;
                }
                settings.EnableGalleryIntegration = cbEnableGalleryIntegraton.Checked;
                settings.GalleryPosition = ddlGalleryPosition.SelectedValue;
                settings.GalleryDisplayData = ddlGalleryDisplayType.SelectedValue;
                settings.UseGalleryDefault = cbUseGalleryDefaultSettings.Checked;
                settings.UserCanSeeOnlyTheirGalleries = cbUserCanSeeOnlyTheirGalleries.Checked;
                settings.UserCanSeeOnlyTheirImages = cbUserCanOnlySeeTheirOwnImages.Checked;
                // Display-specific gallery settings are saved only when CheckForGallery reports a
                // gallery for the portal and integration is checked. A display type not listed in
                // the switch saves none. Null is passed here where the instance branch passes
                // ModuleId.
                if (GalleryDataAccess.CheckForGallery(PortalId) && cbEnableGalleryIntegraton.Checked)
                {
                    switch (ddlGalleryDisplayType.SelectedValue)
                    {
                        case GalleryDisplayTypes.GRAVITY:
                            SaveGravityGallerySettings(null);
                            break;
                        case GalleryDisplayTypes.CHAMELEON:
                            SaveChameleonGallerySettings(null);
                            break;
                        case GalleryDisplayTypes.LIGHTBOX:
                            SaveLightboxGallerySettings(null);
                            break;
                        case "GalleryFlash":
                            SaveAudioGallerySettings(null);
                            break;
                        case "GalleryBandicy":
                            SaveVideoGallerySettings(null);
                            break;
                    }
                }

                int cfUserSelectionType;
                // Accepted values run from 0 to 254; anything else, or text that is not an
                // integer, stores 0.
                if (int.TryParse(rblCFUserSelectionType.SelectedValue, out cfUserSelectionType) && cfUserSelectionType >= 0 && cfUserSelectionType < 255)
                {
                    settings.CFUserSelectionType = (byte)cfUserSelectionType;
                }
                else
                {
                    settings.CFUserSelectionType = 0;
                }
                int customFieldGroupId;
                // "-1" means no group and stores null, as does any non-numeric value.
                if (ddlCFSelectedGroup.SelectedValue != "-1" && int.TryParse(ddlCFSelectedGroup.SelectedValue, out customFieldGroupId))
                {
                    settings.CFSelectedGroup = customFieldGroupId;
                }
                else
                {
                    settings.CFSelectedGroup = null;
                }
                settings.CFEnableGroupSelection = cbCFEnableGroupSelection.Checked;
                settings.CFShowOnlyFilledItems = cbCFShowOnlyFilledItems.Checked;

                // The AMP error label is hidden before the AMP check, so an error from an earlier
                // attempt does not stay on screen.
                lblAMPArticleTemplateError.Visible = false;
                settings.EnableCanonicalLink = cbEnableCanonicalLink.Checked;
                


                int tabid = 0;
                int modid = 0;
                // The canonical instance value uses the "tab:module" form. Example: "61:420"
                // stores tab 61 and module 420. Without a colon, or with a part that is not an
                // integer, the current page and module are stored.
                if (ddlCanonicalLinksNewsInstance.SelectedValue.Contains(":") && int.TryParse(ddlCanonicalLinksNewsInstance.SelectedValue.Substring(0, ddlCanonicalLinksNewsInstance.SelectedValue.IndexOf(":")), out tabid)
                    && int.TryParse(ddlCanonicalLinksNewsInstance.SelectedValue.Substring(ddlCanonicalLinksNewsInstance.SelectedValue.IndexOf(":") + 1), out modid))
                {
                    settings.CanonicalLinksNewsTabId = tabid;
                    settings.CanonicalLinksNewsModuleId = modid;
                }
                else
                {
                    settings.CanonicalLinksNewsTabId = this.TabId;
                    settings.CanonicalLinksNewsModuleId = this.ModuleId;
                }





                // AMP creation is kept only when canonical links are enabled as well. A missing
                // AMP template returns false here: rows deleted or written earlier in this branch
                // stay changed, but the portal settings object is not stored.
                if (settings.EnableCanonicalLink && cbCreateAMPArticles.Checked)
                {
                    settings.CreateAMPArticles = cbCreateAMPArticles.Checked;
                    if (!string.IsNullOrEmpty(ddlAMPArticleTemplate.SelectedValue))
                    {
                        settings.AMPArticleTheme = ddlAMPArticleTheme.SelectedValue;
                        settings.AMPArticleTemplate = ddlAMPArticleTemplate.SelectedValue;
                    }
                    else
                    {
                        lblAMPArticleTemplateError.Visible = true;
                        return false;
                    }

                    // Create scheduler event for AMP Creater service
                    int schedulerID = SchedulerHelper.GetSchedulerId("LinkCanonicalNet.AMPTransformCollection");
                    // A scheduler ID of 0 is taken to mean the job is not registered, so the AMP
                    // job is added once and later saves find it. The two numbers are passed to
                    // CreateScheduleItem as given.
                    if (schedulerID == 0)
                    {
                        SchedulingProvider.Instance().AddSchedule(SchedulerHelper.CreateScheduleItem("LinkCanonicalNet.AMPTransformCollection", "LinkCanonicalNet.AMPTransformCollection, App_Code", 60, 30));
                    }
                }
                else
                {
                    settings.CreateAMPArticles = false;
                    settings.AMPArticleTheme = String.Empty;
                    settings.AMPArticleTemplate = String.Empty;
                }

                settings.EnableOpenGraph = cbEnableOpenGraph.Checked;
                settings.EnableTwitterCards = cbEnableTwitterCards.Checked;
                settings.EnableStructuredData = cbEnableStructuredData.Checked;

                settings.EnableOpenGraphTemplateSelection = cbEnableOpenGraphTemplateSelection.Checked;
                settings.EnableTwitterCardsTemplateSelection = cbEnableTwitterCardsTemplateSelection.Checked;
                settings.EnableStructuredDataTemplateSelection = cbEnableStructuredDataTemplateSelection.Checked;

                // An empty template choice leaves the stored Open Graph, Twitter Cards or
                // structured data template unchanged.
                if (!String.IsNullOrEmpty(ddlOpenGraphTemplate.SelectedValue))
                {
                    settings.OpenGraphTemplate = ddlOpenGraphTemplate.SelectedValue;
                }

                if (!String.IsNullOrEmpty(ddlTwitterCardsTemplate.SelectedValue))
                {
                    settings.TwitterCardsTemplate = ddlTwitterCardsTemplate.SelectedValue;
                }

                if (!String.IsNullOrEmpty(ddlStructuredDataTemplate.SelectedValue))
                {
                    settings.StructuredDataTemplate = ddlStructuredDataTemplate.SelectedValue;
                }

                // A first initialization stores these portal settings, creates portal-level
                // Chameleon settings with fixed values, and then copies the portal settings into a
                // new record for this module that is marked to use general settings.
                if (isInitialized)
                {
                    // copy to module settings

                    settings.PortalID = PortalId;

                    // These forced values override the gallery choices read from the form, so a
                    // first initialization always stores Chameleon integration as enabled.
                    settings.EnableGalleryIntegration = true;
                    settings.GalleryDisplayData = GalleryDisplayTypes.CHAMELEON;
                    settings.InsertUpdateNewsPortalSettings(settings);

                    // add chameleon settings

                    ChameleonController controller = new ChameleonController();
                    ChameleonController.ChameleonSettings chSettings = new ChameleonController.ChameleonSettings();
                    chSettings.PortalID = PortalId;
                    // The module ID and article ID are null, so these Chameleon settings are saved
                    // at portal level.
                    chSettings.ModuleID = null;
                    chSettings.ArticleID = null;
                    chSettings.MainImageWidth = 620;
                    chSettings.MainImageHeight = 500;
                    chSettings.Theme = "Off";
                    chSettings.ThemeStyle = "dark-theme";
                    chSettings.Template = "lightThemeFull";
                    chSettings.GalleryLightbox = GalleryLightboxType.chaffle_420_480;


                    controller.CalculateAndSaveSettings(chSettings);

                    SettingsController.NewsModuleSettings modSets = new SettingsController.NewsModuleSettings();
                    modSets.ModuleID = this.ModuleId;
                    settingsController.CopyPortalSettingsToModuleSettings(settings, modSets);
                    // ModuleID is set again after the copy, so the stored record carries this
                    // module's ID whatever the copy wrote.
                    modSets.ModuleID = this.ModuleId;
                    modSets.UseGeneralSettingsAll = true;
                    modSets.InsertUpdateNewsModuleSettings(modSets);
                }
                // When isInitialized and the general-settings flag are both set, the portal
                // settings are stored a second time here; SaveAdditionalSettings then runs with
                // null.
                if (GetInGeneralSettingsFlag())
                {
                    settings.InsertUpdateNewsPortalSettings(settings);
                    SaveAdditionalSettings(null);

                }

            }
            else if (UsesGeneralSettings(moduleSettings) || rblSettingsMode.SelectedValue == "0")
            {



                // The radio is set to "0" so the form shows the reverted mode. The flags below are
                // set on the class field this.moduleSettings, not on the local record loaded
                // above, and mark each settings section as taken from the portal.
                rblSettingsMode.SelectedValue = "0";
                this.moduleSettings.PerformanceSettingsPMSource = true;
                this.moduleSettings.PermissionsPMSource = true;
                this.moduleSettings.MainDisplayPMSource = true;
                this.moduleSettings.CommentsPMSource = true;
                this.moduleSettings.ArticlePMSource = true;
                this.moduleSettings.ArticleImagePMSource = true;
                this.moduleSettings.ImageInPostPMSource = true;
                this.moduleSettings.LanraVexGalleryIntegrationPMSource = true;
                this.moduleSettings.ThemePMSource = true;
                this.moduleSettings.AdvancedArticlePMSource = true;
                this.moduleSettings.PaidContetPMSource = true;
                this.moduleSettings.RelatedArticlesPrintRSSPMSource = true;
                this.moduleSettings.ContentFormatingPMSource = true;
                this.moduleSettings.ImageUploadPMSource = true;
                this.moduleSettings.ArticleRatingApprovePMSource = true;
                this.moduleSettings.DNNSearchIntegrationPMSource = true;
                this.moduleSettings.AuthorsProfilePMSource = true;
                this.moduleSettings.ImportedRSSPMSource = true;
                this.moduleSettings.SocialSharingPMSource = true;
                this.moduleSettings.CustomFieldsPMSource = true;
                this.moduleSettings.MetaAndStructuredDataPMSource = true;

                // This line sets the local record loaded above. The copy after it fills the class
                // field from portalSettings, an object separate from the local settings variable,
                // which is not used in this branch.
                moduleSettings.UseGeneralSettingsAll = true;

                settingsController.CopyPortalSettingsToModuleSettings(portalSettings, this.moduleSettings);
                moduleSettingsBackup.UseGeneralSettingsAll = true;
                moduleSettingsBackup.ModuleID = this.ModuleId;
                // The object actually written is the moduleSettingsBackup field, keyed to this
                // module and marked to use general settings; the local record's method only
                // performs the write.
                moduleSettings.InsertUpdateNewsModuleSettings(moduleSettingsBackup);
                // Chameleon gallery settings are saved for this module whatever display type is
                // chosen, followed by the additional settings at module scope.
                SaveChameleonGallerySettings(ModuleId);

                
                SaveAdditionalSettings(ModuleId);
                

                // The Maps key and location flag are written for the portal directly, because this
                // branch stores no portal settings object. This instance's sharing-portal rows are
                // then removed, while the instance branch writes them.
                DataAccess.UpdateGooglemapsSettings(PortalId, tbGoogleMapsApiKey.Text.Trim(), cbMapsUserLocationRequest.Checked);
                SettingsDB.DeletePortalSharingModuleSettings(this.ModuleId);
            }
            else
            {
                DataAccess.UpdateGooglemapsSettings(PortalId, tbGoogleMapsApiKey.Text.Trim(), cbMapsUserLocationRequest.Checked);

                // From here the instance stores its own values, so its general-settings marker is
                // turned off.
                moduleSettings.UseGeneralSettingsAll = false;


                // Permissions are stored for this module only when their source radio is "1";
                // otherwise the module's stored permissions are not touched.
                if (rblPermisionsSource.SelectedValue == "1")
                {
                    SavePermissions(ModuleId);
                }

                // The module's author, group and category rows are deleted on every instance save,
                // whatever the source radios say. Only the tree saves and the bound-category
                // insert below write them again.
                DataAccess.DeleteModuleAuthorItems(ModuleId);
                DataAccess.DeleteModuleGroupItems(ModuleId);
                DataAccess.DeleteModuleCategories(ModuleId);
                if (cbShowAllAuthors.Checked)
                {
                    moduleSettings.ShowAllAuthors = true;
                }
                else
                {
                    moduleSettings.ShowAllAuthors = false;
                    groupsAndAuthorsTree.Save();
                }


                if (rblFilterArticlesBy.SelectedValue == "filter-by-article")
                {
                    // As in the portal branch, this option is assigned only in article mode and
                    // keeps its loaded value otherwise.
                    moduleSettings.FilterByArticlesOpenArticleDetails = cbFilterByArticlesOpenArticleDetails.Checked;

                    try
                    {
                        moduleSettings.ShowAllCategories = true;
                        moduleSettings.FilterByTags = false;
                        moduleSettings.AutoAddChildCategories = false;
                        moduleSettings.UseANDOperatorByCategory = false;
                        moduleSettings.ShowAllAuthors = true;
                        moduleSettings.FeaturedArticles = false;
                        moduleSettings.ShowOnlyEvents = false;
                        moduleSettings.ShowArticles = false;

                        settingsController.DelAtricleIDsFromModuleFilter(ModuleId);

                        // With a portal-sourced article section (not "1"), the instance's article IDs are
                        // deleted above and none are re-inserted.
                        if (rblArticleSettingsSource.SelectedValue == "1")
                        {
                            if (hfSelectedArticles.Value.Replace("-", "").Trim() != string.Empty)
                            {
                                string[] artIDs = hfSelectedArticles.Value.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (artIDs.Length > 0)
                                {
                                    int artID = 0;
                                    foreach (string tid in artIDs)
                                    {
                                        if (int.TryParse(tid, out artID))
                                        {
                                            settingsController.InsertArticleIDToModuleFilter(ModuleId, artID);
                                        }

                                    }

                                    // As in the portal branch, the last token decides: "8-x"
                                    // stores 8 and clears the field.
                                    if (artID == 0)
                                    {
                                        hfSelectedArticles.Value = "";
                                    }
                                }
                                else
                                {
                                    hfSelectedArticles.Value = "";
                                }
                            }
                            else
                            {
                                hfSelectedArticles.Value = "";
                            }
                        }
                    }
                    catch (Exception ex) { SavePartFailed(ex, "Saving the module article filter"); }
                }
                else
                {
                    hfSelectedArticles.Value = "";
                    try
                    {
                        DataAccess.RemoveAllFilterTagsByInstance(ModuleId);

                        // The same rule applies to tags: portal-sourced (not "1"), the instance tags
                        // are cleared and FilterByTags keeps its previous value.
                        if (rblArticleSettingsSource.SelectedValue == "1")
                        {
                            if (cbFilterArticlesByTags.Checked)
                            {
                                if (hfSelectedTags.Value.Replace("-", "").Trim() != string.Empty)
                                {
                                    string[] tagIDs = hfSelectedTags.Value.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (tagIDs.Length > 0)
                                    {
                                        int tagID = 0;
                                        foreach (string tid in tagIDs)
                                        {
                                            if (int.TryParse(tid, out tagID))
                                            {
                                                DataAccess.InsertFilterTagByInstance(ModuleId, tagID);
                                            }
                                        }

                                        if (tagID == 0)
                                        {
                                            moduleSettings.FilterByTags = false;
                                            hfSelectedTags.Value = "";
                                        }
                                        else
                                        {
                                            moduleSettings.FilterByTags = true;
                                        }
                                    }
                                    else
                                    {
                                        moduleSettings.FilterByTags = false;
                                        hfSelectedTags.Value = "";
                                    }
                                }
                                else
                                {
                                    moduleSettings.FilterByTags = false;
                                    hfSelectedTags.Value = "";
                                }
                            }
                            else
                            {
                                moduleSettings.FilterByTags = false;
                                hfSelectedTags.Value = "";
                            }

                        }
                    }
                    catch (Exception ex) { SavePartFailed(ex, "Saving the module tag filter"); }

                    try
                    {
                        DataAccess.DelCategoryNewsLinksByModuleID(ModuleId);
                        DataAccess.DelCategoryRedirectNewsLinksByModuleID(ModuleId);

                        // Portal-sourced (not "1"), the category links are cleared and the category
                        // flags keep their previous values.
                        if (rblArticleSettingsSource.SelectedValue == "1")
                        {
                            if (cbDisplayAllCategories.Checked)
                            {
                                moduleSettings.ShowAllCategories = true;
                                moduleSettings.AutoAddChildCategories = false;
                                moduleSettings.UseANDOperatorByCategory = false;
                            }
                            else
                            {
                                moduleSettings.ShowAllCategories = false;
                                moduleSettings.AutoAddChildCategories = cbAutoAddCatChilds.Checked;
                                moduleSettings.UseANDOperatorByCategory = cbUseANDOperatorByCategory.Checked;
                                // Here categoryTree.Save takes two arguments, the auto-add flag
                                // and the redirect checkbox, while the portal branch passes three.
                                categoryTree.Save(moduleSettings.AutoAddChildCategories, cbRedirectToAnotherInstance.Checked);
                            }
                        }
                    }
                    catch (Exception ex) { SavePartFailed(ex, "Saving the module category links"); }

                }

                moduleSettings.FilterByCustomFields = cbFilterByCustomFields.Checked;


                // Category binding is read only when the article section is instance-sourced. A
                // valid bound ID replaces all the module's category rows, including any the tree
                // just saved, with that one category and turns on child categories. A non-numeric
                // choice or an unchecked box stores -1.
                if (rblArticleSettingsSource.SelectedValue == "1")
                {
                    if (cbBoundModuleToCategory.Checked)
                    {
                        if (int.TryParse(ddlCatogoryBound.SelectedValue, out howManyToSkip))
                        {
                            moduleSettings.ModuleBoundToCategory = howManyToSkip;

                            DataAccess.DeleteModuleCategories(ModuleId);
                            DataAccess.InsertModuleCategory(ModuleId, howManyToSkip);

                            moduleSettings.ShowAllCategories = false;
                            moduleSettings.AutoAddChildCategories = true;
                            moduleSettings.UseANDOperatorByCategory = false;
                        }
                        else
                        {
                            moduleSettings.ModuleBoundToCategory = -1;
                        }
                    }
                    else
                    {
                        moduleSettings.ModuleBoundToCategory = -1;
                    }
                }


                moduleSettings.FilterByArticleID = rblFilterArticlesBy.SelectedValue == "filter-by-article";

                if (rblFilterContent.SelectedValue == "articles-and-events")
                {
                    moduleSettings.ShowArticles = true;
                    moduleSettings.ShowOnlyEvents = true;
                }
                else if (rblFilterContent.SelectedValue == "1")
                {
                    moduleSettings.ShowArticles = false;
                    moduleSettings.ShowOnlyEvents = true;
                }
                else
                {
                    moduleSettings.ShowArticles = true;
                    moduleSettings.ShowOnlyEvents = false;
                }


                moduleSettings.PastEventsLimit = rblLimitBackEvents.SelectedValue;
                if (int.TryParse(tbPastEventLimit.Text, out howManyToSkip))
                {
                    moduleSettings.PastEventsLimitDays = howManyToSkip;
                }


                // Social sharing values are copied only when the sharing source is "1" (this module).
                // Otherwise the stored instance values are kept.
                if (rblSocialSharing.SelectedValue == "1")
                {
                    moduleSettings.EnableTwitter = cbTwitterSocialSharing.Checked;
                    moduleSettings.TwitterAccessToken = hfTwitterAccessToken.Value;
                    moduleSettings.TwitterAccessSecret = hfTwitterAccessSecret.Value;

                    moduleSettings.EnableFacebook = cbFaceookSocialSharing.Checked;
                    moduleSettings.FacebookAccessToken = hfFacebookAccessToken.Value;

                    moduleSettings.EnableJournal = cbEnableJournalAddArticle.Checked;
                    moduleSettings.EnableJournalComment = cbEnableJournalAddComment.Checked;

                    moduleSettings.PostTitleToJournal = cblJournaPostingInfo.Items[0].Selected;
                    moduleSettings.PostSubtitleToJournal = cblJournaPostingInfo.Items[1].Selected;
                    moduleSettings.PostSummaryToJournal = cblJournaPostingInfo.Items[2].Selected;
                    moduleSettings.PostImageToJournal = cblJournaPostingInfo.Items[3].Selected;

                    if (ddlFacebookAccounts.SelectedValue != "")
                    {
                        if (ddlFacebookAccounts.SelectedValue == "wall")
                        {
                            moduleSettings.FacebookPostToIDAndToken = "wall";
                        }
                        else
                        {
                            moduleSettings.FacebookPostToIDAndToken = ddlFacebookAccounts.SelectedValue;
                        }
                    }
                    moduleSettings.ModuleToOpenUserActivity = Convert.ToInt32(ddlOpenDetailsFromUserJurnal.SelectedValue);
                    moduleSettings.ModuleToOpenGroupActivity = Convert.ToInt32(ddlOpenDetailsFromGroupJurnal.SelectedValue);

                    moduleSettings.IsSocialInstance = cbIsSocialInstance.Checked;

                    moduleSettings.ModuleToOpenTwitterDetails = Convert.ToInt32(ddlOpenDetailsFromTwitter.SelectedValue);
                    moduleSettings.ModuleToOpenFacebookDetails = Convert.ToInt32(ddlOpenDetailsFromFacebook.SelectedValue);

                    moduleSettings.EnableLinkedIn = cbLinkedInSocialSharing.Checked;
                    moduleSettings.LinkedInAccessToken = hfLinkedInAccessToken.Value;
                    if (ddlLinkedInAccounts.SelectedValue != "")
                    {
                        moduleSettings.LinkedInPostToID = ddlLinkedInAccounts.SelectedValue;
                    }
                    
                    moduleSettings.ModuleToOpenLinkedInDetails = Convert.ToInt32(ddlOpenDetailsFromLinkedIn.SelectedValue);
                }


                // From here the instance branch copies the form field by field into the module
                // record, with the same parsing rules and defaults as the portal branch: 10 pager
                // links, 95 WebP quality and 1000 expire days.
                moduleSettings.QueryPermissionsPerArticles = cbQueryPermissionsPerArticles.Checked;
                moduleSettings.QueryModulePermissions = cbQueryModulePermissions.Checked;
                moduleSettings.UserCanEditOnlyTheirArticles = cbAuthorsEditOwnArticles.Checked;
                moduleSettings.ShowDocumentsWithoutPermissions = cbShowDocumentsWithoutPermissions.Checked;
                moduleSettings.PreventArticleDeletion = cbPreventArticleDeletion.Checked;

                

                moduleSettings.ControlBarInArticleList = cbControlBarInArticleList.Checked;
                moduleSettings.ControlBarInArticleDetails = cbControlBarInArticleDetails.Checked;
                moduleSettings.CategoryInArticleLink = cbCategoryInArticleLink.Checked;
                moduleSettings.ArticleRating = cbArticleRating.Checked;

                moduleSettings.EnableArticleVoting = cbEnableArticleVoting.Checked;
                moduleSettings.WorkflowId = Convert.ToInt32(ddlWorkflowSelect.SelectedItem.Value);

                moduleSettings.EnableRelatedArticles = cbEnableRelatedArticles.Checked;

                if (int.TryParse(tbNumOfRelatedArticles.Text, out howManyToSkip))
                {
                    moduleSettings.NumberOfRelatedArticles = howManyToSkip;
                }
                moduleSettings.RelatedArticlesSorting = ddlRelatedArticlesSorting.SelectedValue;

                FilterRelatedArticlesBy fltrRelArtBy;
                if (StringHelpers.TryParseEnum<FilterRelatedArticlesBy>(rblFilterRelatedArticles.SelectedValue, out fltrRelArtBy))
                {
                    moduleSettings.FilterRelatedArticlesBy = fltrRelArtBy;
                }


                if (cbShowPaging.Checked)
                {
                    moduleSettings.ShowPaging = true;
                    moduleSettings.MainNewsPaginationType = (MainNewsPaginationType)Convert.ToInt32(rblPaginationType.SelectedValue);
                    if (moduleSettings.MainNewsPaginationType == MainNewsPaginationType.ClassicalPagination)
                    {
                        if (int.TryParse(tbNumberOfPagerLinks.Text, out howManyToSkip))
                        {
                            moduleSettings.NumberOfPagerLinks = howManyToSkip;
                        }
                        else
                        {
                            moduleSettings.NumberOfPagerLinks = 10;
                        }
                    }
                    else
                    {
                        moduleSettings.NumberOfPagerLinks = 10;
                    }
                }
                else
                {
                    moduleSettings.ShowPaging = false;
                    moduleSettings.MainNewsPaginationType = MainNewsPaginationType.ClassicalPagination;
                    moduleSettings.NumberOfPagerLinks = 10;
                }

                moduleSettings.HideUnlocalizedItems = cbHideUnlocalizedItems.Checked;

                moduleSettings.DynamicModuleConatinerTitle = cbDynamicModuleConatinerTitle.Checked;


                if (int.TryParse(tbNumberOfPosts.Text, out howManyToSkip))
                {
                    moduleSettings.NumberOfPosts = howManyToSkip;
                }

                moduleSettings.CustomResxFolder = ddlCustomResxFolder.SelectedValue;
                if (int.TryParse(tbNumberOfPosts.Text, out howManyToSkip))
                {
                    moduleSettings.NumberOfPosts = howManyToSkip;
                }

                if (int.TryParse(tbImageThumbHeight.Text, out howManyToSkip))
                {
                    moduleSettings.ThumbImageHeight = howManyToSkip;
                }

                if (int.TryParse(tbImageThumbWidth.Text, out howManyToSkip))
                {
                    moduleSettings.ThumbImageWidth = howManyToSkip;
                }

                if (int.TryParse(tbMainImageHeight.Text, out howManyToSkip))
                {
                    moduleSettings.MainImageHeight = howManyToSkip;
                }

                if (int.TryParse(tbMainImageWidth.Text, out howManyToSkip))
                {
                    moduleSettings.MainImageWidth = howManyToSkip;
                }


                if (int.TryParse(tbNumberOfPostColumns.Text, out howManyToSkip))
                {
                    moduleSettings.PostColumns = howManyToSkip;
                }

                if (int.TryParse(tbxColumnWidth.Text, out howManyToSkip))
                {
                    moduleSettings.ColumnWidth = howManyToSkip;
                }

                moduleSettings.ArticleListTheme = ddlArticleListTemplate.SelectedValue;
                moduleSettings.ArticleListTemplate = ddlArticleListTheme.SelectedItem.Text;
                moduleSettings.ArticleDetailsTheme = ddlArticleDetailsTemplate.SelectedValue;
                moduleSettings.ArticleDetailsTemplate = ddlArticleDetailsTheme.SelectedItem.Text;


                moduleSettings.TemplatesFolder = ddlArticleListTheme.SelectedValue;
                moduleSettings.TemplatesFolderDetails = ddlArticleDetailsTheme.SelectedValue;
                moduleSettings.CommentsTheme = ddlArticleCommentsTheme.SelectedValue;
                moduleSettings.ListDocumentsTemplate = ddlListDocumentsTemplate.SelectedValue;
                moduleSettings.ListLinksTemplate = ddlListLinksTemplate.SelectedValue;
                moduleSettings.ListRelatedArticlesTemplate = ddlListRelatedArticlesTemplate.SelectedValue;
                moduleSettings.ListCommentsTemplate = ddlListCommentsTemplates.SelectedValue;

                moduleSettings.DetailsDocumentsTemplate = ddlDetailsDocumentsTemplate.SelectedValue;
                moduleSettings.DetailsLinksTemplate = ddlDetailsLinksTemplate.SelectedValue;
                moduleSettings.DetailsRelatedArticlesTemplate = ddlDetailsRelatedArticlesTemplate.SelectedValue;

                // Template groups are resolved from disk only after the folders and themes above
                // are assigned, as in the portal branch.
                moduleSettings.ArticleListTemplateGroup = Themes.getFileTemplateGroup(Server.MapPath(moduleSettings.TemplatesFolder + @"/" + moduleSettings.ArticleListTheme));
                moduleSettings.ArticleDetailsTemplateGroup = Themes.getFileTemplateGroup(Server.MapPath(moduleSettings.TemplatesFolderDetails + @"/" + moduleSettings.ArticleDetailsTheme));

                moduleSettings.OpenInTab = ddlOpenDetails.SelectedValue;


                if (int.TryParse(tbTotalNumberOfPosts.Text, out howManyToSkip))
                {
                    moduleSettings.TotalNumberOfPosts = howManyToSkip;
                }


                int orderByCustomFieldId;
                if (int.TryParse(ddlOrderPostsBy.SelectedValue, out orderByCustomFieldId))
                {
                    moduleSettings.OrderPosts = "custom-field";
                    moduleSettings.OrderByCustomFieldID = orderByCustomFieldId;
                }
                else
                {
                    moduleSettings.OrderPosts = ddlOrderPostsBy.SelectedValue;
                    moduleSettings.OrderByCustomFieldID = null;
                }
                moduleSettings.OrderPostsType = ddlAscOrder.SelectedValue;

                moduleSettings.RestrictionByDateRange = null;
                Int16 rangedays;
                if (rblRestrictionByDateRange.SelectedValue == "1" && Int16.TryParse(tbxRestrictionByDateRange.Text, out rangedays) && rangedays > 0)
                {
                    moduleSettings.RestrictionByDateRange = rangedays;
                }


                moduleSettings.FeaturedArticles = cbFeaturedArticles.Checked;
                if (cbFeaturedArticles.Checked)
                {
                    moduleSettings.FeaturedOnTop = false;
                }
                else
                {
                    moduleSettings.FeaturedOnTop = cbFeaturedOnTop.Checked;
                }
                


                if (rblCommentsSettings.SelectedValue == "fbcomments")
                {
                    moduleSettings.AllowComments = true;
                }
                else
                {
                    moduleSettings.AllowComments = false;
                }
                moduleSettings.ArticleCommentsTemplate = ddlArticleCommentsTheme.SelectedValue;
                moduleSettings.EnableCAPTCHA = cbEnableCAPTCHA.Checked;
                moduleSettings.ApproveComments = cbModerateComments.Checked;
                moduleSettings.ShowCommentsGDPRComplianceAgreement = cbShowCommentsGDPRComplianceAgreement.Checked;
                if (int.TryParse(rblCommentsSortingOrder.SelectedValue, out howManyToSkip))
                {
                    moduleSettings.CommentsSortingOrder = howManyToSkip;
                }
                if (int.TryParse(tbCommentsPageSize.Text, out howManyToSkip))
                {
                    moduleSettings.CommentsPageSize = howManyToSkip;
                }

                // The module's forum category links are deleted before the comments source is
                // checked; forumCategoryTree.Save writes them again only for forum comments with
                // per-category selection.
                SimpleForumIntegratinDataDB.DelCategoryNewsLinksByModuleID(ModuleId);
                if (rblCommensSource.SelectedValue == "SimpleForum" && ddlSimpleForumDefaultCategory.SelectedValue != null)
                {
                    moduleSettings.SimpleForumDefaultCategory = Convert.ToInt32(ddlSimpleForumDefaultCategory.SelectedValue);
                    if (ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue != null)
                    {
                        moduleSettings.SimpleForumModuleIdToOpenTopic = Convert.ToInt32(ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue.Substring(ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue.IndexOf(":") + 1));
                        moduleSettings.SimpleForumTabIdToOpenTopic = Convert.ToInt32(ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue.Substring(0, ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue.IndexOf(":")));
                    }

                    if (cbSimpleForumModuleModulesByCategory.Checked)
                    {
                        // This call passes two arguments, where the portal branch passes three.
                        forumCategoryTree.Save(false, true);
                        moduleSettings.SimpleForumAllCategoriesDefault = false;
                    }
                    else
                    {
                        moduleSettings.SimpleForumAllCategoriesDefault = true;
                    }
                }
                else
                {
                    moduleSettings.SimpleForumModuleIdToOpenTopic = 0;
                    moduleSettings.SimpleForumTabIdToOpenTopic = 0;
                    moduleSettings.SimpleForumDefaultCategory = null;
                    moduleSettings.SimpleForumAllCategoriesDefault = true;
                }

                

                moduleSettings.RSSUrl = tbRSSUrl.Text;
                if (int.TryParse(tbRSSNumberOfArticles.Text, out howManyToSkip))
                {
                    moduleSettings.RSSNumberOfArticles = howManyToSkip;
                }

                if (int.TryParse(tbRSSNumberOfCharactersInRSS.Text, out howManyToSkip))
                {
                    moduleSettings.RSSNumberOfCharacters = howManyToSkip;
                }

                moduleSettings.InsertImageIntoRSS = cbRSSSInsertImageIntoSummary.Checked;
                moduleSettings.ShowRSSLink = cbRSSShowLink.Checked;
                moduleSettings.StripRSSHtml = cbStripRSSHtml.Checked;
                
                moduleSettings.AddFacebookInstantArticleInRss = cbAddFacebookInstantArticleInRss.Checked;

                if (rblArticleListImageResizeMethod.SelectedValue != "shrink")
                {
                    moduleSettings.ShrinkThumb = false;
                }
                else
                {
                    moduleSettings.ShrinkThumb = true;
                }

                if (rblArticleDetailsImageResizeMethod.SelectedValue != "shrink")
                {
                    moduleSettings.ShrinkMain = false;
                }
                else
                {
                    moduleSettings.ShrinkMain = true;
                }


                if (int.TryParse(tbTokenWidth.Text, out howManyToSkip))
                {
                    moduleSettings.TokenWidth = howManyToSkip;
                }

                if (int.TryParse(tbTokenHeight.Text, out howManyToSkip))
                {
                    moduleSettings.TokenHeight = howManyToSkip;
                }

                moduleSettings.TokenCSSClass = rblCSSClassPosition.SelectedValue;

                moduleSettings.TokenLightBox = cbTokenLighbox.Checked;
                moduleSettings.TokenTitle = cbTokenTitle.Checked;
                moduleSettings.TokenDescription = cbTokenDescription.Checked;

                if (rblTokenImageResizeMethod.SelectedValue == "2")
                {
                    moduleSettings.TokenResizeCrop = true;
                }
                else
                {
                    moduleSettings.TokenResizeCrop = false;
                }


                // Publish and expire values follow the portal branch's rules. Explicit dates are
                // converted from the portal time zone to UTC with an Unspecified kind. Other modes
                // keep a time of day on the fixed anchor day, with 00:01 as the fallback time.
                byte val = 0;
                byte.TryParse(ddlPublishDateSettings.SelectedValue, out val);
                moduleSettings.PublishDateValueType = val;
                
                if (moduleSettings.PublishDateValueType == 0)
                {
                    moduleSettings.PublishDateValue = null;
                }
                else if (moduleSettings.PublishDateValueType == (byte)PublishDateTypeEnum.SelectedDate)
                {
                    DateTime dPubl = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0);
                    if (DateTime.TryParse(tbxPublishDate.Text, out dPubl) && dPubl <= SqlDateTime.MaxValue && dPubl >= SqlDateTime.MinValue)
                    {
                        int hour = 0, minute = 1;
                        if (tbxPublishTime.Text.Contains(":"))
                        {
                            string[] Time = tbxPublishTime.Text.Split(':');
                            if (Time.Length == 2)
                            {
                                if (!int.TryParse(Time[0], out hour) || !int.TryParse(Time[1], out minute) || hour < 0 || hour > 23 || minute < 0 || minute > 59)
                                {
                                    hour = 0;
                                    minute = 1;
                                }
                            }

                        }

                        dPubl = new DateTime(dPubl.Year, dPubl.Month, dPubl.Day, hour, minute, 0, DateTimeKind.Unspecified);
                        dPubl = TimeZoneInfo.ConvertTimeToUtc(dPubl, PortalSettings.TimeZone);
                        dPubl = DateTime.SpecifyKind(dPubl, DateTimeKind.Unspecified);


                    }
                    moduleSettings.PublishDateValue = dPubl;

                }
                else
                {
                    DateTime timeOfDay = new DateTime(2000, 1, 1, 0, 0, 0);
                    int hour = 0, minute = 1;
                    if (tbxPublishTime.Text.Contains(":"))
                    {
                        string[] Time = tbxPublishTime.Text.Split(':');
                        if (Time.Length == 2)
                        {
                            if (!int.TryParse(Time[0], out hour) || !int.TryParse(Time[1], out minute) || hour < 0 || hour > 23 || minute < 0 || minute > 59)
                            {
                                hour = 0;
                                minute = 1;
                            }
                        }

                    }
                    timeOfDay = new DateTime(timeOfDay.Year, timeOfDay.Month, timeOfDay.Day, hour, minute, 0, DateTimeKind.Unspecified);
                    timeOfDay = TimeZoneInfo.ConvertTimeToUtc(timeOfDay, PortalSettings.TimeZone);

                    moduleSettings.PublishDateValue = timeOfDay;
                }


                val = 0;
                byte.TryParse(ddlExpireDateSettings.SelectedValue, out val);
                moduleSettings.ExpireDateValueType = val;

                if (moduleSettings.ExpireDateValueType == (byte)ExpireDateTypeEnum.SelectedDate)
                {
                    moduleSettings.ExpireDateValueToAdd = 1000;
                    DateTime dExp = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0);
                    if (DateTime.TryParse(tbxExpireDate.Text, out dExp) && dExp <= SqlDateTime.MaxValue && dExp >= SqlDateTime.MinValue)
                    {
                        int hour = 0, minute = 1;
                        if (tbxExpireTime.Text.Contains(":"))
                        {
                            string[] Time = tbxExpireTime.Text.Split(':');
                            if (Time.Length == 2)
                            {
                                if (!int.TryParse(Time[0], out hour) || !int.TryParse(Time[1], out minute) || hour < 0 || hour > 23 || minute < 0 || minute > 59)
                                {
                                    hour = 0;
                                    minute = 1;
                                }
                            }

                        }

                        dExp = new DateTime(dExp.Year, dExp.Month, dExp.Day, hour, minute, 0, DateTimeKind.Unspecified);
                        dExp = TimeZoneInfo.ConvertTimeToUtc(dExp, PortalSettings.TimeZone);
                        dExp = DateTime.SpecifyKind(dExp, DateTimeKind.Unspecified);


                    }
                    moduleSettings.ExpireDateValue = dExp;
                }
                else
                {
                    int daystoadd = 1000;
                    // As in the portal branch, non-numeric text stores 0 days, because TryParse
                    // overwrites the 1000.
                    int.TryParse(tbxExpireDateDaysToAdd.Text, out daystoadd);
                    moduleSettings.ExpireDateValueToAdd = daystoadd;
                    moduleSettings.ExpireDateValue = null;
                }


                moduleSettings.CategoriesSelectionExpanded = cbCategoriesSelectionExpanded.Checked;

                moduleSettings.EventsAddEditFormDefault = (EventsAddEditFormDefault)(Convert.ToInt32(rblEventsAddEditFormDefault.SelectedValue));

                moduleSettings.AutomaticallySetMainArticleImage = cbAutomaticallySetMainArticleImage.Checked;
                moduleSettings.AutomaticallyDisplayGalleryInArticle = cbAutomaticallyDisplayGalleryInArticle.Checked;
                moduleSettings.DisplayMainArticleImageInGallery = !cbDisplayMainArticleImageInGallery.Checked;
                moduleSettings.GalleryOrderByDesc = ddlGalleryOrderBy.SelectedValue == "1";


                if (rblTextEditorType.SelectedValue == ((int)TextEditorType.tinymce4_htmleditorprovider).ToString())
                {
                    moduleSettings.TextEditorType = TextEditorType.tinymce4_htmleditorprovider;
                    moduleSettings.TextEditorMaxChar = 0;
                    moduleSettings.TextEditorArticleMaxChar = 0;
                }
                else
                {
                    moduleSettings.TextEditorType = TextEditorType.telerikEditor;
                    if (StringHelpers.ConvertToIntSql(tbxTextEditorMaxChar.Text, out howManyToSkip))
                    {
                        moduleSettings.TextEditorMaxChar = howManyToSkip;
                    }
                    else
                    {
                        moduleSettings.TextEditorMaxChar = 0;
                    }
                    if (StringHelpers.ConvertToIntSql(tbxTextEditorArticleMaxChar.Text, out howManyToSkip))
                    {
                        moduleSettings.TextEditorArticleMaxChar = howManyToSkip;
                    }
                    else
                    {
                        moduleSettings.TextEditorArticleMaxChar = 0;
                    }
                }

                moduleSettings.DirectPublishDefaultState = (DirectPublishState)(Convert.ToInt32(rblDirectPublishDefaultState.SelectedValue));
                moduleSettings.EnableThemeChange = cbThemeChanging.Checked;
                
                if (int.TryParse(tbStartingArticleNumber.Text, out howManyToSkip))
                {
                    moduleSettings.StaringArticle = howManyToSkip;
                }

                moduleSettings.ShowInAllModules = cbAllModules.Checked;
                moduleSettings.OpenLinksInPage = ddlOpenDetailsPage.SelectedValue;

                if (int.TryParse(tbLimitSubTitle.Text, out howManyToSkip))
                {
                    moduleSettings.SubtitleLimit = howManyToSkip;
                }

                moduleSettings.ShowCommentsRating = cbShowCommentsRating.Checked;
                moduleSettings.ShowThreadedComments = cbShowThreadedComments.Checked;
                moduleSettings.ShowCommentsFromAllPortals = cbShowCommentsFromAllPortals.Checked;
                moduleSettings.CommentsAvatarProvider = rblCommentsAvatarSource.SelectedValue;

                moduleSettings.EnablePaidContent = cbEnablePaidContent.Checked;
                moduleSettings.ShowCommentsOnPaidContent = cbShowCommentsOnPaidContent.Checked;
                moduleSettings.ShowImageGalleryOnPaidContent = cbShowImageGalleriesOnPaidContent.Checked;

                if (int.TryParse(tbLimitTitle.Text, out howManyToSkip))
                {
                    moduleSettings.LimitTitleCharacters = howManyToSkip;
                }

                if (int.TryParse(tbLimitSummary.Text, out howManyToSkip))
                {
                    moduleSettings.LimitSummaryCharacters = howManyToSkip;
                }

                moduleSettings.AllowArticleComments = cbAllowArticleComments.Checked;
                                
                moduleSettings.ResizeUploadImage = cbUploadImageResize.Checked;

                if (int.TryParse(tbUploadImageWidth.Text, out howManyToSkip))
                {
                    moduleSettings.ImageResizeWidth = howManyToSkip;
                }
                
                if (int.TryParse(tbUploadImageHeight.Text, out howManyToSkip))
                {
                    moduleSettings.ImageResizeHeight = howManyToSkip;
                }
                                
                if (rblCommentsSettings.SelectedValue == "writtencomments")
                {
                    moduleSettings.ShowWrittenComments = true;
                }
                else
                {
                    moduleSettings.ShowWrittenComments = false;
                }

                moduleSettings.ArticleDisplayControl = ddlSelectArticleDisplayView.SelectedValue;
                if (ddlArticleDetailsDisplayStyle.SelectedValue.Contains("*"))
                {
                    moduleSettings.ArticleDetailsDisplayStyle = ddlArticleDetailsDisplayStyle.SelectedValue;
                }
                else
                {
                    moduleSettings.ArticleDetailsDisplayStyle = string.Empty;
                }
                if (ddlArticleListDisplayStyle.SelectedValue.Contains("*"))
                {
                    moduleSettings.ArticleListDisplayStyle = ddlArticleListDisplayStyle.SelectedValue;
                }
                else
                {
                    moduleSettings.ArticleListDisplayStyle = string.Empty;
                }
                
                moduleSettings.DisplayAsTable = cbDispalayAsTable.Checked;

                if (int.TryParse(tbArticleLimit.Text, out howManyToSkip))
                {
                    moduleSettings.ArticleLimit = howManyToSkip;
                }

                moduleSettings.CommentsSource = rblCommensSource.SelectedValue;

                moduleSettings.PassCategoryID = cbPassCategoryID.Checked;
                moduleSettings.OpenCategoryFirstArticle = cbOpenCategoryFirstArticle.Checked;
                moduleSettings.OpenFirstArticleByDate = cbOpenFirstArticleByDate.Checked;

                moduleSettings.EnableWebpImages = cbEnableWebpImages.Checked;
                int qualityWebp;
                // A separate variable is used here, with the same fallback of 95 when the box does
                // not hold an integer.
                if (int.TryParse(tbWebpImageQuality.Text, out qualityWebp))
                {
                    moduleSettings.WebpImageQuality = qualityWebp;
                }
                else
                {
                    moduleSettings.WebpImageQuality = 95;
                }
                moduleSettings.IsModuleSearchable = cbDNNSearchIntegration.Checked;

                moduleSettings.GetAlreadyIndexedContent = cbGetAlreadyIndexedContent.Checked;

                moduleSettings.OpenCategoryArticleIfThereIsOnlyOne = cbOpenCategoryFirstArticleIfMorethanOne.Checked;
                moduleSettings.OpenArticleByDateIfThereIsOnlyOne = cbOpenFirstArticleByDateIfMorethanOne.Checked;
                moduleSettings.OpenFirstArticle = cbOpenFirstArticle.Checked;
                moduleSettings.UserIDInLink = cbUserIDInLink.Checked;
                moduleSettings.AdminFuturePostsVisible = cbAdminFuturePostsVisible.Checked;
                moduleSettings.ReplaceDNNTokens = cbReplaceDNNTokens.Checked;

                moduleSettings.OpenArticleLinkInListMode = cbOpenArticleLinkInListMode.Checked;

                moduleSettings.OverrideOnlyFiltersPassedByQueryString = cbOverrideOnlyFiltersPassedByQueryString.Checked;
                moduleSettings.ReplaceDNNSharpMyTokens = cbReplaceDNNSharpMyTokens.Checked;
                moduleSettings.RedirectToAnotherInstance = cbRedirectToAnotherInstance.Checked;

                moduleSettings.AuthorsCanEditTheirOwnProfile = cbAuthorsCanEditThierProfile.Checked;
                moduleSettings.AuthorsCanEditTheirOwnGroup = cbAuthorsCanEditThierGroup.Checked;

                moduleSettings.ShowAuthorsProfile = cbShowAuthorProfiles.Checked;
                moduleSettings.ShowAuthorsGroupProfile = cbShowAuthorGroupProfiles.Checked;

                moduleSettings.EnableAuthorAliases = cbEnableAuthorAlias.Checked;

                moduleSettings.ContactEmailByArticle = cbContactEmailByArticle.Checked;
                moduleSettings.AuthorProfileUseHtmlEditor = cbAuthorProfileUseHtmlEditor.Checked;

                moduleSettings.CCEmailsForAuthors = cbCCEmailsForAuthors.Checked ? tbCCEmailsForAuthors.Text.Trim() : string.Empty;

                moduleSettings.ContactFormCompanyRequired = cbContactFormCompanyRequired.Checked;
                // Here too a required contact field forces its visible checkbox on, and the
                // checkbox on the form is updated as well.
                if (cbContactFormCompanyRequired.Checked)
                {
                    cbContactFormCompanyVisible.Checked = true;
                }
                moduleSettings.ContactFormCompanyVisible = cbContactFormCompanyVisible.Checked;

                moduleSettings.ContactFormStreetRequired = cbContactFormStreetRequired.Checked;
                if (cbContactFormStreetRequired.Checked)
                {
                    cbContactFormStreetVisible.Checked = true;
                }
                moduleSettings.ContactFormStreetVisible = cbContactFormStreetVisible.Checked;

                moduleSettings.ContactFormCityRequired = cbContactFormCityRequired.Checked;
                if (cbContactFormCityRequired.Checked)
                {
                    cbContactFormCityVisible.Checked = true;
                }
                moduleSettings.ContactFormCityVisible = cbContactFormCityVisible.Checked;

                moduleSettings.ContactFormRegionRequired = cbContactFormRegionRequired.Checked;
                if (cbContactFormRegionRequired.Checked)
                {
                    cbContactFormRegionVisible.Checked = true;
                }
                moduleSettings.ContactFormRegionVisible = cbContactFormRegionVisible.Checked;

                moduleSettings.ContactFormCountryRequired = cbContactFormCountryRequired.Checked;
                if (cbContactFormCountryRequired.Checked)
                {
                    cbContactFormCountryVisible.Checked = true;
                }
                moduleSettings.ContactFormCountryVisible = cbContactFormCountryVisible.Checked;

                moduleSettings.ContactFormPostalCodeRequired = cbContactFormPostalCodeRequired.Checked;
                if (cbContactFormPostalCodeRequired.Checked)
                {
                    cbContactFormPostalCodeVisible.Checked = true;
                }
                moduleSettings.ContactFormPostalCodeVisible = cbContactFormPostalCodeVisible.Checked;

                moduleSettings.ContactFormTelephoneRequired = cbContactFormTelephoneRequired.Checked;
                if (cbContactFormTelephoneRequired.Checked)
                {
                    cbContactFormTelephoneVisible.Checked = true;
                }
                moduleSettings.ContactFormTelephoneVisible = cbContactFormTelephoneVisible.Checked;

                moduleSettings.ContactFormMobileRequired = cbContactFormMobileRequired.Checked;
                if (cbContactFormMobileRequired.Checked)
                {
                    cbContactFormMobileVisible.Checked = true;
                }
                moduleSettings.ContactFormMobileVisible = cbContactFormMobileVisible.Checked;

                moduleSettings.ContactFormWebsiteRequired = cbContactFormWebsiteRequired.Checked;
                if (cbContactFormWebsiteRequired.Checked)
                {
                    cbContactFormWebsiteVisible.Checked = true;
                }
                moduleSettings.ContactFormWebsiteVisible = cbContactFormWebsiteVisible.Checked;

                moduleSettings.ContactFormAddArticleUrl = cbContactFormAddArticleUrl.Checked;
                moduleSettings.ContactFormEnableCaptcha = cbContactFormEnableCaptcha.Checked;

                moduleSettings.ContactFormTermsAndConditionsAgreement = cbContactFormTermsAndConditionsAgreement.Checked;
                moduleSettings.ContactFormEmailUseAgreement = cbContactFormEmailUseAgreement.Checked;
                moduleSettings.ContactFormAddArticleTitleToSubject = cbContactFormAddArticleTitleToSubject.Checked;

                moduleSettings.ImportedRSSShowAsLink = cbImportedRSSASLink.Checked;
                moduleSettings.OpenRSSLinksInNewWindow = cbOpenRssLinksInNewWindow.Checked;

                moduleSettings.AddLinkToOriginalRSS = cbAddLinkToOrigitalText.Checked;

                moduleSettings.AddCanonicalToOriginalRSSLink = cbAddCanonicalToOriginalRSSLink.Checked;
               
                moduleSettings.RSSArticleData = rblRssArticleDetailsData.SelectedValue;
                
                if (int.TryParse(tbJpegThumbnailQuality.Text, out howManyToSkip))
                {
                    moduleSettings.ArticleImageJpegQuality = howManyToSkip;
                }

                moduleSettings.CropResizeMode = (CropResizeMode)(Convert.ToInt32(rblCropResizeMode.SelectedValue));

                moduleSettings.RssShowArticleImage = cbRSSShowArticleImages.Checked;
                
                if (tbFacebookAppID.Text == "")
                {
                    tbFacebookAppID.Text = "lanravexnewswithjquerryandwithusers";
                }
                moduleSettings.FacebookID = tbFacebookAppID.Text;
                moduleSettings.FacebookNumOfComments = tbFacebookNumberOfComments.Text;
                moduleSettings.FacebookColorScheme = ddlFacebookCommentsTheme.SelectedValue;

                if (tbFacebookUserID.Text == "")
                {
                    tbFacebookUserID.Text = "lanravexnewswithjquerryandwithusers";
                }
                moduleSettings.FacebookUserID = tbFacebookUserID.Text;

                if (tbDisqusID.Text == "")
                {
                    tbDisqusID.Text = "lanravexnewswithjquerryandwithusers";
                }
                moduleSettings.DisqusID = tbDisqusID.Text;

                moduleSettings.DisqusOnline = cbDisqusOnline.Checked;

                
                int galCatID;
                if (!int.TryParse(ddlNewsGalleryCategorySettings.SelectedValue, out galCatID))
                {
                    moduleSettings.GalleryCategoryID = GalleryDataAccess.GetOrCreateDefaultNewsGalleryCategoryID(PortalId);
                }
                else
                {
                    moduleSettings.GalleryCategoryID = galCatID;
                }
                moduleSettings.EnableGalleryIntegration = cbEnableGalleryIntegraton.Checked;
                moduleSettings.GalleryPosition = ddlGalleryPosition.SelectedValue;
                moduleSettings.GalleryDisplayData = ddlGalleryDisplayType.SelectedValue;
                moduleSettings.UseGalleryDefault = cbUseGalleryDefaultSettings.Checked;
                moduleSettings.UserCanSeeOnlyTheirGalleries = cbUserCanSeeOnlyTheirGalleries.Checked;
                moduleSettings.UserCanSeeOnlyTheirImages = cbUserCanOnlySeeTheirOwnImages.Checked;
                // Gallery display settings are saved with this module's ID, under the same
                // condition as in the portal branch: a gallery is present and integration is
                // checked.
                if (GalleryDataAccess.CheckForGallery(PortalId) && cbEnableGalleryIntegraton.Checked)
                {
                    switch (ddlGalleryDisplayType.SelectedValue)
                    {
                        case GalleryDisplayTypes.GRAVITY:
                            SaveGravityGallerySettings(ModuleId);
                            break;
                        case GalleryDisplayTypes.CHAMELEON:
                            SaveChameleonGallerySettings(ModuleId);
                            break;
                        case GalleryDisplayTypes.LIGHTBOX:
                            SaveLightboxGallerySettings(ModuleId);
                            break;
                        case "GalleryFlash":
                            SaveAudioGallerySettings(ModuleId);
                            break;
                        case "GalleryBandicy":
                            SaveVideoGallerySettings(ModuleId);
                            break;
                    }
                }



                int cfUserSelectionType;
                if (int.TryParse(rblCFUserSelectionType.SelectedValue, out cfUserSelectionType) && cfUserSelectionType >= 0 && cfUserSelectionType < 255)
                {
                    moduleSettings.CFUserSelectionType = (byte)cfUserSelectionType;
                }
                else
                {
                    moduleSettings.CFUserSelectionType = 0;
                }
                int customFieldGroupId;
                if (ddlCFSelectedGroup.SelectedValue != "-1" && int.TryParse(ddlCFSelectedGroup.SelectedValue, out customFieldGroupId))
                {
                    moduleSettings.CFSelectedGroup = customFieldGroupId;
                }
                else
                {
                    moduleSettings.CFSelectedGroup = null;
                }
                moduleSettings.CFEnableGroupSelection = cbCFEnableGroupSelection.Checked;
                moduleSettings.CFShowOnlyFilledItems = cbCFShowOnlyFilledItems.Checked;

                lblAMPArticleTemplateError.Visible = false;
                
                moduleSettings.EnableCanonicalLink = cbEnableCanonicalLink.Checked;
                // CreateAMPArticles is first copied from the checkbox and then set again by the
                // AMP block below, which keeps it only when canonical links are enabled.
                moduleSettings.CreateAMPArticles = cbCreateAMPArticles.Checked;



                int tabid = 0;
                int modid = 0;
                if (ddlCanonicalLinksNewsInstance.SelectedValue.Contains(":") && int.TryParse(ddlCanonicalLinksNewsInstance.SelectedValue.Substring(0, ddlCanonicalLinksNewsInstance.SelectedValue.IndexOf(":")), out tabid)
                    && int.TryParse(ddlCanonicalLinksNewsInstance.SelectedValue.Substring(ddlCanonicalLinksNewsInstance.SelectedValue.IndexOf(":") + 1), out modid))
                {
                    moduleSettings.CanonicalLinksNewsTabId = tabid;
                    moduleSettings.CanonicalLinksNewsModuleId = modid;
                }
                else
                {
                    moduleSettings.CanonicalLinksNewsTabId = this.TabId;
                    moduleSettings.CanonicalLinksNewsModuleId = this.ModuleId;
                }

                if (moduleSettings.EnableCanonicalLink && cbCreateAMPArticles.Checked)
                {
                    moduleSettings.CreateAMPArticles = cbCreateAMPArticles.Checked;
                    if (!string.IsNullOrEmpty(ddlAMPArticleTemplate.SelectedValue))
                    {
                        moduleSettings.AMPArticleTheme = ddlAMPArticleTheme.SelectedValue;
                        moduleSettings.AMPArticleTemplate = ddlAMPArticleTemplate.SelectedValue;
                    }
                    else
                    {
                        lblAMPArticleTemplateError.Visible = true;
                        // A missing AMP template returns false before the module record is stored;
                        // rows deleted or inserted earlier in this branch stay changed.
                        return false;
                    }

                    // Create scheduler event for AMP Creater service
                    int schedulerID = SchedulerHelper.GetSchedulerId("LinkCanonicalNet.AMPTransformCollection");
                    if (schedulerID == 0)
                    {
                        SchedulingProvider.Instance().AddSchedule(SchedulerHelper.CreateScheduleItem("LinkCanonicalNet.AMPTransformCollection", "LinkCanonicalNet.AMPTransformCollection, App_Code", 60, 30));
                    }
                }
                else
                {
                    moduleSettings.CreateAMPArticles = false;
                    moduleSettings.AMPArticleTheme = String.Empty;
                    moduleSettings.AMPArticleTemplate = String.Empty;
                }

                moduleSettings.EnableOpenGraph = cbEnableOpenGraph.Checked;
                moduleSettings.EnableTwitterCards = cbEnableTwitterCards.Checked;
                moduleSettings.EnableStructuredData = cbEnableStructuredData.Checked;

                moduleSettings.EnableOpenGraphTemplateSelection = cbEnableOpenGraphTemplateSelection.Checked;
                moduleSettings.EnableTwitterCardsTemplateSelection = cbEnableTwitterCardsTemplateSelection.Checked;
                moduleSettings.EnableStructuredDataTemplateSelection = cbEnableStructuredDataTemplateSelection.Checked;

                if (!String.IsNullOrEmpty(ddlOpenGraphTemplate.SelectedValue))
                {
                    moduleSettings.OpenGraphTemplate = ddlOpenGraphTemplate.SelectedValue;
                }

                if (!String.IsNullOrEmpty(ddlTwitterCardsTemplate.SelectedValue))
                {
                    moduleSettings.TwitterCardsTemplate = ddlTwitterCardsTemplate.SelectedValue;
                }

                if (!String.IsNullOrEmpty(ddlStructuredDataTemplate.SelectedValue))
                {
                    moduleSettings.StructuredDataTemplate = ddlStructuredDataTemplate.SelectedValue;
                }

                // The module record is written only after every field is assigned; the
                // sharing-portal list and the additional settings are stored after it.
                moduleSettings.InsertUpdateNewsModuleSettings(moduleSettings);
                
                // The sharing portal ids come from class state set elsewhere on the page.
                SettingsDB.InsertUpdatePortalSharingModuleSettings(PortalId, ModuleId, sharingPortalIds);

                SaveAdditionalSettings(ModuleId);


            }

            // Custom field filters are saved after whichever branch ran. If custom field filtering
            // is checked but nothing was stored, the filter flag is cleared for the portal in
            // general-settings mode, or for this module when its article section is
            // instance-sourced; otherwise the flag stays as saved.
            bool customFieldFiltersStored = SaveCustomFieldFilters();
            if (cbFilterByCustomFields.Checked && !customFieldFiltersStored)
            {
                if (GetInGeneralSettingsFlag())
                {
                    SettingsDB.UpdateCFFilterFlag(PortalId, null);
                }
                else
                    if (rblArticleSettingsSource.SelectedValue == "1")
                    {
                        SettingsDB.UpdateCFFilterFlag(null, ModuleId);
                    }
            }
            
            
            
            
            // A part that failed was logged where it failed; the save is then reported as failed.
            if (saveFailed)
            {
                lblSaveSettings.Text = Localization.GetString("SaveError.WarningMessage", LocalResourceFile);
                lblSaveSettings.CssClass = "dnnFormMessage dnnFormValidationSummary";
                // The cache is not cleared on this path, so cached news and rotator content stays
                // as it was before the call.
                return false;
            }

            // The success message uses the success style; the validation and failure paths above
            // use the validation-summary style.
            lblSaveSettings.Text = Localization.GetString("Update.WarningMessage", LocalResourceFile);
            lblSaveSettings.CssClass = "dnnFormMessage dnnFormSuccess";
            
            // The portal's news and rotator cache is cleared only after a save with no failed
            // part, so pages are rebuilt from the new settings.
            edsCacheManager.ClearNewsAndRotatorCacheByPortal(PortalId);
            return true;
        }
    }
}
