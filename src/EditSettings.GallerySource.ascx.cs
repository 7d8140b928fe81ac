/*
 * Fills the gallery-integration controls of the settings editor from one of two stores, chosen by
 * a radio list: the portal-wide settings or this module's own settings. Both branches do the same
 * steps against the shared portalSettings or moduleSettings fields. They apply the category,
 * display type and position, run the display-type handler, and then use the stored display type to
 * choose which gallery controller's settings to copy into the shared thumbnail, theme and layout
 * controls. Several cascading change handlers are called by hand, so dependent rows follow values
 * set in code. Last, the user-visibility and integration flags are copied, and the source table is
 * enabled.
 */
namespace EvriRen.Modules.LanraVexNews.Administration
{
	#region	using	..................

	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using DotNetNuke.Common;
	using DotNetNuke.Common.Utilities;
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.Security.Permissions;
	using DotNetNuke.Services.Exceptions;
	using DotNetNuke.Services.FileSystem;
	using DotNetNuke.Services.Localization;
	using EvriRen.Modules.LanraVexnews.Library;
	using TweetSharp;

	#endregion	using	..................

	/// <summary>
	/// Class EditSettings.
	/// Implements the <see cref="EvriRen.Modules.LanraVexnews.Library.AdminModuleBase" />
	/// </summary>
	/// <seealso cref="EvriRen.Modules.LanraVexnews.Library.AdminModuleBase" />
	public partial class EditSettings : AdminModuleBase
	{
		#region Event Handlers
		/// <summary>
		/// Handles the SelectedIndexChanged event of the rblLanraVexGalleyIntegrationSettingsSource control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected void rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only "1" loads this module's own settings. Any other selection, including none,
			// loads the portal-wide settings.
			if (rblLanraVexGalleyIntegrationSettingsSource.SelectedValue != "1")
			{
				// The category is selected only when an ID is stored and the list has a matching
				// item. For example, a stored ID of 5 with no "5" item keeps the current
				// selection. The FindByValue guards throughout avoid the exception that
				// ListControl raises when SelectedValue is set to a value it does not contain.
				if (portalSettings.GalleryCategoryID.HasValue && ddlNewsGalleryCategorySettings.Items.FindByValue(portalSettings.GalleryCategoryID.ToString()) != null)
				{
					ddlNewsGalleryCategorySettings.SelectedValue = portalSettings.GalleryCategoryID.ToString();
				}
				if (ddlGalleryDisplayType.Items.FindByValue(portalSettings.GalleryDisplayData) != null)
					ddlGalleryDisplayType.SelectedValue = portalSettings.GalleryDisplayData;
				// The display-type handler runs right after the new type is selected and before
				// any type-specific values are loaded. It gets a fresh object and EventArgs as
				// arguments.
				ddlGalleryDisplayType_SelectedIndexChanged(new object(), new EventArgs());
				if (ddlGalleryPosition.Items.FindByValue(portalSettings.GalleryPosition) != null)
					ddlGalleryPosition.SelectedValue = portalSettings.GalleryPosition;
				// The switch uses the stored GalleryDisplayData, not the dropdown. If the stored
				// type had no matching item above, the dropdown keeps its old selection, but the
				// stored type's settings are still loaded here.
				switch (portalSettings.GalleryDisplayData)
				{
					case GalleryDisplayTypes.GRAVITY:
						// Gravity settings are read for the portal only. A null result leaves the
						// controls unchanged. Unlike the other cases, this call has no try block,
						// so an exception from it leaves the handler.
						var gravitySettingsPortal = GravityGalleryController.LoadSettings(PortalId);
						if (gravitySettingsPortal != null)
						{
							LoadGravityGallerySettings(gravitySettingsPortal);
						}
						break;
					case GalleryDisplayTypes.LIGHTBOX:
						// The empty catch drops any exception from the controller or from a
						// control assignment. Controls set before the failure keep their new
						// values, and the rest of this case is skipped.
						try
						{
							var lightbox = new LightboxController();
							var settingsPortalLightbox = lightbox.GetSettings(PortalId);
							if (settingsPortalLightbox != null)
							{
								cbGIDisplayItemTitleLightBox.Checked = settingsPortalLightbox.ShowLightBoxTitle;
								cbGIDisplayItemDescriptionLightBox.Checked = settingsPortalLightbox.ShowLightBoxDescription;
								cbItemTitle.Checked = settingsPortalLightbox.ShowTitle;
								cbGIItemDescription.Checked = settingsPortalLightbox.ShowDescription;
								tbGalleryThumbWidth.Text = settingsPortalLightbox.ThumbWidth.ToString();
								tbGalleryThumbHeight.Text = settingsPortalLightbox.ThumbHeight.ToString();
								tbGalleryItemsPerPage.Text = settingsPortalLightbox.ItemsPerPage.ToString();
								tbGalleryNuberOfColumns.Text = settingsPortalLightbox.NumOfColumns.ToString();
								tbGalleryJpegQuality.Text = settingsPortalLightbox.JpegQuality.ToString();
								// Responsive true maps to the "fluid" item and false to "fixed".
								// This assignment has no FindByValue guard, so it stays inside the
								// try.
								rblFixedResponsiveLayoutTypeSelect.SelectedValue = settingsPortalLightbox.Responsive ? "fluid" : "fixed";
								// A stored value missing from one of these two lists leaves that
								// list as it is, and the rows below are still loaded.
								if (rblLightboxGalleryResizeMethod.Items.FindByValue(settingsPortalLightbox.ThumbnailResizeMethod.ToString()) != null)
									rblLightboxGalleryResizeMethod.SelectedValue = settingsPortalLightbox.ThumbnailResizeMethod.ToString();
								// GalleryLightbox is cast to int because the radio items are keyed
								// by number. An enum member with value 2 selects item "2".
								if (rblGalleryLightbox.Items.FindByValue(((int)settingsPortalLightbox.GalleryLightbox).ToString()) != null)
									rblGalleryLightbox.SelectedValue = ((int)settingsPortalLightbox.GalleryLightbox).ToString();
								// The layout handler is called directly, with null sender and
								// args, after the layout and lightbox choices are set. It then
								// sees those new selections.
								rblFixedResponsiveLayoutTypeSelect_SelectedIndexChanged(null, null);
								if (ddlGalleryTheme.Items.FindByValue(settingsPortalLightbox.GalleryTheme) != null)
									ddlGalleryTheme.SelectedValue = settingsPortalLightbox.GalleryTheme;
							}
						}
						catch
						{
						}
						break;
					case GalleryDisplayTypes.CHAMELEON:
						try
						{
							var chameleon = new ChameleonController();
							// Passing null as the module ID asks for portal-level Chameleon
							// settings. The same call with ModuleId is used in the module branch.
							var settingsPortalChameleon = chameleon.GetSettings(PortalId, null, null, false);
							if (settingsPortalChameleon != null)
							{
								rblFixedResponsiveLayoutTypeSelect.SelectedValue = settingsPortalChameleon.Responsive ? "fluid" : "fixed";
								// The layout handler runs here before the width and height boxes
								// are filled.
								rblFixedResponsiveLayoutTypeSelect_SelectedIndexChanged(null, null);
								tbxGalleryWidth.Text = settingsPortalChameleon.MainImageWidth.ToString();
								tbxGalleryHeight.Text = settingsPortalChameleon.MainImageHeight.ToString();
								if (ddlChameleonLayout.Items.FindByValue(settingsPortalChameleon.Template) != null)
									ddlChameleonLayout.SelectedValue = settingsPortalChameleon.Template;
								tbxChameleonResponsiveMainImageWidth.Text = settingsPortalChameleon.ResponsiveMainImageWidth.ToString();
								tbxChameleonResponsiveMainImageHeight.Text = settingsPortalChameleon.ResponsiveMainImageHeight.ToString();
								tbChameleonJpegQuality.Text = settingsPortalChameleon.JpegQuality.ToString();
								if (rblChameleonResizeMethod.Items.FindByValue(settingsPortalChameleon.MainImageResizeMode.ToString()) != null)
									rblChameleonResizeMethod.SelectedValue = settingsPortalChameleon.MainImageResizeMode.ToString();
								if (ddlChameleonGalleryHeightType.Items.FindByValue(((int)settingsPortalChameleon.HeightReference).ToString()) != null)
									ddlChameleonGalleryHeightType.SelectedValue = ((int)settingsPortalChameleon.HeightReference).ToString();
								// The height-type handler runs after the height reference is
								// selected, so its dependent controls match the stored value.
								ddlChameleonGalleryHeightType_SelectedIndexChanged(null, null);
								if (ddlChameleonGalleryThemeSelect.Items.FindByValue(settingsPortalChameleon.Theme) != null)
									ddlChameleonGalleryThemeSelect.SelectedValue = settingsPortalChameleon.Theme;
								// The theme handler runs before the styling is chosen. The stored
								// ThemeStyle is then matched against the styling list as that
								// handler leaves it.
								ddlChameleonGalleryThemeSelect_SelectedIndexChanged(null, null);
								if (ddlChameleonGalleryThemeSelectStyling.Items.FindByValue(settingsPortalChameleon.ThemeStyle) != null)
									ddlChameleonGalleryThemeSelectStyling.SelectedValue = settingsPortalChameleon.ThemeStyle;
								if (rblGalleryLightbox.Items.FindByValue(((int)settingsPortalChameleon.GalleryLightbox).ToString()) != null)
									rblGalleryLightbox.SelectedValue = ((int)settingsPortalChameleon.GalleryLightbox).ToString();
								cbChameleonOpenDetailsInGravityGallery.Checked = settingsPortalChameleon.ShowLinkToGravityGallery;
								// The Gravity link details are only loaded when the link flag is
								// set and both the tab ID and the module ID are stored. If either
								// ID is missing, the checkbox stays checked with no instance
								// selected.
								if (settingsPortalChameleon.ShowLinkToGravityGallery)
								{
									if (settingsPortalChameleon.GravityModuleTabId.HasValue && settingsPortalChameleon.GravityModuleModuleId.HasValue)
									{
										// Instance items are keyed "tabId,moduleId". Tab 42 with
										// module 7 looks for "42,7". If no item matches, the
										// checkbox is cleared.
										if (ddlChameleonGravityGalleryInstances.Items.FindByValue(settingsPortalChameleon.GravityModuleTabId.ToString() + "," + settingsPortalChameleon.GravityModuleModuleId.ToString()) != null)
										{
											// In this branch the row visibility and the fourth
											// lightbox option are set directly, and only when an
											// instance matches. The fixed index 3 relies on that
											// list having at least four items, and any failure
											// falls into the catch below.
											trChameleonGravityGalleryInstances.Visible = cbChameleonOpenDetailsInGravityGallery.Checked;
											ddlChameleonGravityGalleryInstances.SelectedValue = settingsPortalChameleon.GravityModuleTabId.ToString() + "," + settingsPortalChameleon.GravityModuleModuleId.ToString();
											rblGalleryLightbox.Items[3].Enabled = cbChameleonOpenDetailsInGravityGallery.Checked;
										}
										else
										{
											cbChameleonOpenDetailsInGravityGallery.Checked = false;
										}
									}
								}
							}
						}
						catch
						{
						}
						break;
					// The audio case is matched on the literal "GalleryFlash" rather than a
					// GalleryDisplayTypes constant. It loads only the title, description,
					// thumbnail, paging, column and theme fields.
					case "GalleryFlash":
						try
						{
							var audio = new AudioGalleryController();
							var settingsPortalAudio = audio.GetSettings(PortalId);
							if (settingsPortalAudio != null)
							{
								cbItemTitle.Checked = settingsPortalAudio.ShowTitle;
								cbGIItemDescription.Checked = settingsPortalAudio.ShowDescription;
								tbGalleryThumbWidth.Text = settingsPortalAudio.ThumbWidth.ToString();
								tbGalleryThumbHeight.Text = settingsPortalAudio.ThumbHeight.ToString();
								tbGalleryItemsPerPage.Text = settingsPortalAudio.ItemsPerPage.ToString();
								tbGalleryNuberOfColumns.Text = settingsPortalAudio.NumOfColumns.ToString();
								if (ddlGalleryTheme.Items.FindByValue(settingsPortalAudio.GalleryTheme) != null)
									ddlGalleryTheme.SelectedValue = settingsPortalAudio.GalleryTheme;
							}
						}
						catch
						{
						}
						break;
					// The video case is matched on the literal "GalleryBandicy". It fills the same
					// subset of controls as the audio case, from the video controller.
					case "GalleryBandicy":
						try
						{
							var video = new VideoGalleryController();
							var settingsPortalVideo = video.GetSettings(PortalId);
							if (settingsPortalVideo != null)
							{
								cbItemTitle.Checked = settingsPortalVideo.ShowTitle;
								cbGIItemDescription.Checked = settingsPortalVideo.ShowDescription;
								tbGalleryThumbWidth.Text = settingsPortalVideo.ThumbWidth.ToString();
								tbGalleryThumbHeight.Text = settingsPortalVideo.ThumbHeight.ToString();
								tbGalleryItemsPerPage.Text = settingsPortalVideo.ItemsPerPage.ToString();
								tbGalleryNuberOfColumns.Text = settingsPortalVideo.NumOfColumns.ToString();
								if (ddlGalleryTheme.Items.FindByValue(settingsPortalVideo.GalleryTheme) != null)
									ddlGalleryTheme.SelectedValue = settingsPortalVideo.GalleryTheme;
							}
						}
						catch
						{
						}
						break;
					// Any other stored type, including null, loads no type-specific settings. The
					// shared flags below are still copied.
					default:
						break;
				}
				// These flags are copied for every display type, after the type-specific block.
				cbUserCanSeeOnlyTheirGalleries.Checked = portalSettings.UserCanSeeOnlyTheirGalleries;
				cbUserCanOnlySeeTheirOwnImages.Checked = portalSettings.UserCanSeeOnlyTheirImages;
				cbUseGalleryDefaultSettings.Checked = portalSettings.UseGalleryDefault;
				// Panel visibility depends only on whether a gallery exists for the portal. The
				// integration checkbox gets the same stored value either way, so it keeps that
				// value while hidden.
				if (GalleryDataAccess.CheckForGallery(PortalId))
				{
					pnlIntegratedGallery.Visible = true;
					cbEnableGalleryIntegraton.Checked = portalSettings.EnableGalleryIntegration;
				}
				else
				{
					pnlIntegratedGallery.Visible = false;
					cbEnableGalleryIntegraton.Checked = portalSettings.EnableGalleryIntegration;
				}
				// For the portal source, the source table's enabled state comes from
				// GetInGeneralSettingsFlag. The module branch always enables it.
				pnlLanraVexGalleyIntegrationSettingsSourceTable.Enabled = GetInGeneralSettingsFlag();
			}
			else
			{
				// The module branch repeats the portal steps but reads moduleSettings and passes
				// ModuleId to each controller, so it gets this module's stored values.
				if (moduleSettings.GalleryCategoryID.HasValue && ddlNewsGalleryCategorySettings.Items.FindByValue(moduleSettings.GalleryCategoryID.ToString()) != null)
				{
					ddlNewsGalleryCategorySettings.SelectedValue = moduleSettings.GalleryCategoryID.ToString();
				}
				if (ddlGalleryDisplayType.Items.FindByValue(moduleSettings.GalleryDisplayData) != null)
					ddlGalleryDisplayType.SelectedValue = moduleSettings.GalleryDisplayData;
				// As in the portal branch, the display-type handler runs between selecting the
				// type and loading its settings.
				ddlGalleryDisplayType_SelectedIndexChanged(new object(), new EventArgs());
				if (ddlGalleryPosition.Items.FindByValue(moduleSettings.GalleryPosition) != null)
					ddlGalleryPosition.SelectedValue = moduleSettings.GalleryPosition;
				// The switch again uses the stored type. A stored type with no dropdown item still
				// loads its settings.
				switch (moduleSettings.GalleryDisplayData)
				{
					case GalleryDisplayTypes.GRAVITY:
						// Gravity settings are read per module, through the overload that takes
						// ModuleId. This call also sits outside any try block.
						var gravitySettingsModule = GravityGalleryController.LoadSettings(PortalId, ModuleId);
						if (gravitySettingsModule != null)
						{
							LoadGravityGallerySettings(gravitySettingsModule);
						}
						break;
					case GalleryDisplayTypes.LIGHTBOX:
						try
						{
							var lightbox = new LightboxController();
							// Lightbox settings come from the module-scoped overload. A failure
							// anywhere in this block is dropped by the empty catch.
							var settingsLightbox = lightbox.GetSettings(PortalId, ModuleId);
							if (settingsLightbox != null)
							{
								cbGIDisplayItemTitleLightBox.Checked = settingsLightbox.ShowLightBoxTitle;
								cbGIDisplayItemDescriptionLightBox.Checked = settingsLightbox.ShowLightBoxDescription;
								cbItemTitle.Checked = settingsLightbox.ShowTitle;
								cbGIItemDescription.Checked = settingsLightbox.ShowDescription;
								tbGalleryThumbWidth.Text = settingsLightbox.ThumbWidth.ToString();
								tbGalleryThumbHeight.Text = settingsLightbox.ThumbHeight.ToString();
								tbGalleryItemsPerPage.Text = settingsLightbox.ItemsPerPage.ToString();
								tbGalleryNuberOfColumns.Text = settingsLightbox.NumOfColumns.ToString();
								tbGalleryJpegQuality.Text = settingsLightbox.JpegQuality.ToString();
								rblFixedResponsiveLayoutTypeSelect.SelectedValue = settingsLightbox.Responsive ? "fluid" : "fixed";
								if (rblLightboxGalleryResizeMethod.Items.FindByValue(settingsLightbox.ThumbnailResizeMethod.ToString()) != null)
									rblLightboxGalleryResizeMethod.SelectedValue = settingsLightbox.ThumbnailResizeMethod.ToString();
								if (rblGalleryLightbox.Items.FindByValue(((int)settingsLightbox.GalleryLightbox).ToString()) != null)
									rblGalleryLightbox.SelectedValue = ((int)settingsLightbox.GalleryLightbox).ToString();
								// The layout handler runs after both the layout and the lightbox
								// selections, as in the portal branch.
								rblFixedResponsiveLayoutTypeSelect_SelectedIndexChanged(null, null);
								if (ddlGalleryTheme.Items.FindByValue(settingsLightbox.GalleryTheme) != null)
									ddlGalleryTheme.SelectedValue = settingsLightbox.GalleryTheme;
							}
						}
						catch
						{
						}
						break;
					case GalleryDisplayTypes.CHAMELEON:
						try
						{
							var chameleon = new ChameleonController();
							// The module ID is passed as the second argument, where the portal
							// branch passes null.
							var settingsChameleon = chameleon.GetSettings(PortalId, ModuleId, null, false);
							if (settingsChameleon != null)
							{
								rblFixedResponsiveLayoutTypeSelect.SelectedValue = settingsChameleon.Responsive ? "fluid" : "fixed";
								// Here the layout handler runs before the dimension fields are
								// filled, as in the portal branch.
								rblFixedResponsiveLayoutTypeSelect_SelectedIndexChanged(null, null);
								tbxGalleryWidth.Text = settingsChameleon.MainImageWidth.ToString();
								tbxGalleryHeight.Text = settingsChameleon.MainImageHeight.ToString();
								tbxChameleonResponsiveMainImageWidth.Text = settingsChameleon.ResponsiveMainImageWidth.ToString();
								tbxChameleonResponsiveMainImageHeight.Text = settingsChameleon.ResponsiveMainImageHeight.ToString();
								tbChameleonJpegQuality.Text = settingsChameleon.JpegQuality.ToString();
								if (rblChameleonResizeMethod.Items.FindByValue(settingsChameleon.MainImageResizeMode.ToString()) != null)
									rblChameleonResizeMethod.SelectedValue = settingsChameleon.MainImageResizeMode.ToString();
								if (ddlChameleonGalleryHeightType.Items.FindByValue(((int)settingsChameleon.HeightReference).ToString()) != null)
									ddlChameleonGalleryHeightType.SelectedValue = ((int)settingsChameleon.HeightReference).ToString();
								// The height-type handler runs after its list is set. In this
								// branch, the template selection comes after it, while the portal
								// branch sets the template before the responsive sizes.
								ddlChameleonGalleryHeightType_SelectedIndexChanged(null, null);
								if (ddlChameleonLayout.Items.FindByValue(settingsChameleon.Template) != null)
									ddlChameleonLayout.SelectedValue = settingsChameleon.Template;
								if (ddlChameleonGalleryThemeSelect.Items.FindByValue(settingsChameleon.Theme) != null)
									ddlChameleonGalleryThemeSelect.SelectedValue = settingsChameleon.Theme;
								// The theme handler runs before the styling list is matched, as in
								// the portal branch.
								ddlChameleonGalleryThemeSelect_SelectedIndexChanged(null, null);
								if (ddlChameleonGalleryThemeSelectStyling.Items.FindByValue(settingsChameleon.ThemeStyle) != null)
									ddlChameleonGalleryThemeSelectStyling.SelectedValue = settingsChameleon.ThemeStyle;
								if (rblGalleryLightbox.Items.FindByValue(((int)settingsChameleon.GalleryLightbox).ToString()) != null)
									rblGalleryLightbox.SelectedValue = ((int)settingsChameleon.GalleryLightbox).ToString();
								cbChameleonOpenDetailsInGravityGallery.Checked = settingsChameleon.ShowLinkToGravityGallery;
								if (settingsChameleon.ShowLinkToGravityGallery)
								{
									if (settingsChameleon.GravityModuleTabId.HasValue && settingsChameleon.GravityModuleModuleId.HasValue)
									{
										if (ddlChameleonGravityGalleryInstances.Items.FindByValue(settingsChameleon.GravityModuleTabId.ToString() + "," + settingsChameleon.GravityModuleModuleId.ToString()) != null)
										{
											// The "tabId,moduleId" key is built the same way as in
											// the portal branch. Here only the selection is set,
											// and row visibility is left to the handler call
											// below.
											ddlChameleonGravityGalleryInstances.SelectedValue = settingsChameleon.GravityModuleTabId.ToString() + "," + settingsChameleon.GravityModuleModuleId.ToString();
										}
										else
										{
											cbChameleonOpenDetailsInGravityGallery.Checked = false;
										}
									}
								}
								// The checkbox handler is called unconditionally, after the link
								// block. Controls that depend on it are then updated from the
								// checkbox's final state, including when it was just cleared or
								// when the link flag was off.
								cbChameleonOpenDetailsInGravityGallery_CheckedChanged(null, null);
							}
						}
						catch
						{
						}
						break;
					// The audio settings come from the module-scoped controller call. A failure is
					// dropped, and the controls filled so far stay as set.
					case "GalleryFlash":
						try
						{
							var audio = new AudioGalleryController();
							var settingsAudio = audio.GetSettings(PortalId, ModuleId);
							if (settingsAudio != null)
							{
								cbItemTitle.Checked = settingsAudio.ShowTitle;
								cbGIItemDescription.Checked = settingsAudio.ShowDescription;
								tbGalleryThumbWidth.Text = settingsAudio.ThumbWidth.ToString();
								tbGalleryThumbHeight.Text = settingsAudio.ThumbHeight.ToString();
								tbGalleryItemsPerPage.Text = settingsAudio.ItemsPerPage.ToString();
								tbGalleryNuberOfColumns.Text = settingsAudio.NumOfColumns.ToString();
								if (ddlGalleryTheme.Items.FindByValue(settingsAudio.GalleryTheme) != null)
									ddlGalleryTheme.SelectedValue = settingsAudio.GalleryTheme;
							}
						}
						catch
						{
						}
						break;
					case "GalleryBandicy":
						try
						{
							var video = new VideoGalleryController();
							// The video settings come from the module-scoped controller call, and
							// the same subset of controls as in the portal branch is filled.
							var settingsVideo = video.GetSettings(PortalId, ModuleId);
							if (settingsVideo != null)
							{
								cbItemTitle.Checked = settingsVideo.ShowTitle;
								cbGIItemDescription.Checked = settingsVideo.ShowDescription;
								tbGalleryThumbWidth.Text = settingsVideo.ThumbWidth.ToString();
								tbGalleryThumbHeight.Text = settingsVideo.ThumbHeight.ToString();
								tbGalleryItemsPerPage.Text = settingsVideo.ItemsPerPage.ToString();
								tbGalleryNuberOfColumns.Text = settingsVideo.NumOfColumns.ToString();
								if (ddlGalleryTheme.Items.FindByValue(settingsVideo.GalleryTheme) != null)
									ddlGalleryTheme.SelectedValue = settingsVideo.GalleryTheme;
							}
						}
						catch
						{
						}
						break;
					default:
						break;
				}
				cbUserCanSeeOnlyTheirGalleries.Checked = moduleSettings.UserCanSeeOnlyTheirGalleries;
				cbUserCanOnlySeeTheirOwnImages.Checked = moduleSettings.UserCanSeeOnlyTheirImages;
				cbUseGalleryDefaultSettings.Checked = moduleSettings.UseGalleryDefault;
				// The gallery check uses PortalId even in the module branch, so panel visibility
				// does not depend on the module.
				if (GalleryDataAccess.CheckForGallery(PortalId))
				{
					pnlIntegratedGallery.Visible = true;
					cbEnableGalleryIntegraton.Checked = moduleSettings.EnableGalleryIntegration;
				}
				else
				{
					pnlIntegratedGallery.Visible = false;
					cbEnableGalleryIntegraton.Checked = moduleSettings.EnableGalleryIntegration;
				}
				// Module-level settings leave the source table enabled, with no call to
				// GetInGeneralSettingsFlag.
				pnlLanraVexGalleyIntegrationSettingsSourceTable.Enabled = true;
			}
		}
		#endregion Event Handlers
	}
	}
