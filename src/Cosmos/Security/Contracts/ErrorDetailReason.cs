/*
 * Defines a flat set of public string constants, each naming a failure, grouped loosely by
 * subject: users, sites, site groups, devices, applications, licenses, domains, clients, roles and
 * permissions. Each value comes from nameof, so its text is exactly the constant's own identifier:
 * InvalidEmail holds "InvalidEmail". The class has no instance members, so the values are read
 * through the type name. Because they are const, other assemblies that use them have the text
 * compiled in, and they pick up a change only after they are rebuilt.
 */
namespace Cosmos.Security.Contracts
{
	public class ErrorDetailReason
	{
		/// <summary>
		/// These are field-level input codes. Renaming any identifier here also changes the string
		/// it holds: renamed, InvalidCountryCode would no longer read "InvalidCountryCode", and any
		/// text compared against the old value would stop matching.
		/// </summary>
		public const string InvalidCountryCode = nameof(InvalidCountryCode);
		public const string InvalidCustomerName = nameof(InvalidCustomerName);
		public const string InvalidDeviceName = nameof(InvalidDeviceName);
		/// <summary>
		/// InvalidEmail and InvalidEmailFormat are two distinct strings, so code can report the two
		/// cases apart; EmailTooLong and EmailContainsUppercase further down are two more separate
		/// values.
		/// </summary>
		public const string InvalidEmail = nameof(InvalidEmail);
		public const string InvalidEmailFormat = nameof(InvalidEmailFormat);
		public const string InvalidFirstName = nameof(InvalidFirstName);
		public const string InvalidJobRole = nameof(InvalidJobRole);
		public const string InvalidLanguage = nameof(InvalidLanguage);
		public const string InvalidLastName = nameof(InvalidLastName);
		public const string InvalidLatitude = nameof(InvalidLatitude);
		public const string InvalidLongitude = nameof(InvalidLongitude);
		public const string InvalidModel = nameof(InvalidModel);
		public const string InvalidOrganization = nameof(InvalidOrganization);
		public const string InvalidPhone = nameof(InvalidPhone);
		public const string InvalidResourceRole = nameof(InvalidResourceRole);
		public const string InvalidLimit = nameof(InvalidLimit);
		/// <summary>
		/// DuplicateLicenseIds is one of several Duplicate codes; the others, declared further
		/// down, cover role codes, usernames, site ids and site group ids.
		/// </summary>
		public const string DuplicateLicenseIds = nameof(DuplicateLicenseIds);

		/// <summary>
		/// These are the service user owner and purpose codes. Their length counterparts,
		/// ServiceUserOwnerTooLong and ServiceUserPurposeTooLong, are declared further down as
		/// separate values.
		/// </summary>
		public const string InvalidServiceUserOwner = nameof(InvalidServiceUserOwner);
		public const string InvalidServiceUserPurpose = nameof(InvalidServiceUserPurpose);
		public const string InvalidSiteServiceUserPurpose = nameof(InvalidSiteServiceUserPurpose);

		/// <summary>
		/// The service principal codes keep the ServicePrincipal prefix, so
		/// InvalidServicePrincipalClientId is a different string from the plain InvalidClientId
		/// declared later.
		/// </summary>
		public const string InvalidServicePrincipalClientId = nameof(InvalidServicePrincipalClientId);
		public const string InvalidServicePrincipalTenantId = nameof(InvalidServicePrincipalTenantId);
		public const string InvalidServicePrincipalOwner = nameof(InvalidServicePrincipalOwner);
		public const string InvalidServicePrincipalPurpose = nameof(InvalidServicePrincipalPurpose);

		/// <summary>
		/// The site group codes mix input checks with state codes (Deleted, NotFound,
		/// AlreadyExists); the user and site membership pairs follow the same AlreadyExists and
		/// NotFound pattern.
		/// </summary>
		public const string InvalidSiteGroupName = nameof(InvalidSiteGroupName);
		public const string InvalidSiteGroupId = nameof(InvalidSiteGroupId);
		public const string SiteGroupNameTooLong = nameof(SiteGroupNameTooLong);
		public const string SiteGroupDeleted = nameof(SiteGroupDeleted);
		public const string SiteGroupNotFound = nameof(SiteGroupNotFound);
		public const string SiteGroupAlreadyExists = nameof(SiteGroupAlreadyExists);
		public const string SiteGroupUserAlreadyExists = nameof(SiteGroupUserAlreadyExists);
		public const string SiteGroupUserNotFound = nameof(SiteGroupUserNotFound);
		public const string SiteGroupSiteAlreadyExists = nameof(SiteGroupSiteAlreadyExists);
		public const string SiteGroupSiteNotFound = nameof(SiteGroupSiteNotFound);

		/// <summary>
		/// InvalidSiteIds and InvalidSiteId differ only by the trailing s, so the wrong one is easy
		/// to pick; they are separate values.
		/// </summary>
		public const string InvalidSiteIds = nameof(InvalidSiteIds);
		public const string InvalidSiteId = nameof(InvalidSiteId);
		public const string InvalidSiteName = nameof(InvalidSiteName);
		public const string SiteNameAlreadyInUse = nameof(SiteNameAlreadyInUse);
		public const string InvalidTimeZone = nameof(InvalidTimeZone);

		public const string InvalidUserId = nameof(InvalidUserId);

		/// <summary>
		/// InvalidUsername, InvalidUsernameFormat and, further down, UsernameTooLong and
		/// UsernameContainsUppercase are four separate strings.
		/// </summary>
		public const string InvalidUsername = nameof(InvalidUsername);

		public const string InvalidUsernameFormat = nameof(InvalidUsernameFormat);

		/// <summary>
		/// InvalidComputerName here is distinct from InvalidInstallationComputerName and
		/// DeviceComputerNameTooLong, which are declared later.
		/// </summary>
		public const string InvalidDeviceId = nameof(InvalidDeviceId);
		public const string InvalidComputerName = nameof(InvalidComputerName);
		public const string InvalidDeviceType = nameof(InvalidDeviceType);

		public const string InvalidDomain = nameof(InvalidDomain);

		/// <summary>
		/// The application codes continue in later groups: the matching TooLong, NotFound, Deleted,
		/// AlreadyExists and addon codes are spread through them.
		/// </summary>
		public const string InvalidApplicationId = nameof(InvalidApplicationId);
		public const string InvalidApplicationPost = nameof(InvalidApplicationPost);
		public const string InvalidApplicationCode = nameof(InvalidApplicationCode);
		public const string InvalidApplicationName = nameof(InvalidApplicationName);
		public const string InvalidApplicationType = nameof(InvalidApplicationType);

		public const string InvalidLicenseUser = nameof(InvalidLicenseUser);

		public const string InvalidIntegrationContactName = nameof(InvalidIntegrationContactName);

		/// <summary>
		/// InvalidGroupId and InvalidPlantSiteGroupId are separate strings from InvalidSiteGroupId
		/// above.
		/// </summary>
		public const string InvalidGroupId = nameof(InvalidGroupId);
		public const string InvalidPlantSiteGroupId = nameof(InvalidPlantSiteGroupId);
		public const string InvalidSystemOfMeasurement = nameof(InvalidSystemOfMeasurement);
		public const string InvalidC4CShipTo = nameof(InvalidC4CShipTo);

		/// <summary>
		/// InvalidDomain, declared earlier, and InvalidDomainId and InvalidDomainName here are
		/// three separate strings.
		/// </summary>
		public const string InvalidDomainId = nameof(InvalidDomainId);
		public const string InvalidDomainName = nameof(InvalidDomainName);

		/// <summary>
		/// These codes sit with InvalidIdpConfig, while CannotChangeIdp is declared among the
		/// CannotChange codes below.
		/// </summary>
		public const string InvalidIdpConfig = nameof(InvalidIdpConfig);
		public const string InvalidAuthority = nameof(InvalidAuthority);
		public const string InvalidClientId = nameof(InvalidClientId);
		public const string InvalidResponseType = nameof(InvalidResponseType);
		public const string InvalidUserInviter = nameof(InvalidUserInviter);
		public const string CannotUsePkce = nameof(CannotUsePkce);

		/// <summary>
		/// InvalidLicenseExpiry, InvalidLicenseExpiryDaysToInclude and InvalidLicenseExpiryLimit
		/// share a prefix but are three values. Match on the whole string, since a prefix test for
		/// "InvalidLicenseExpiry" would match all three.
		/// </summary>
		public const string InvalidLicenseId = nameof(InvalidLicenseId);
		public const string InvalidLicenseCommercialStatus = nameof(InvalidLicenseCommercialStatus);
		public const string InvalidLicenseExpiry = nameof(InvalidLicenseExpiry);
		public const string InvalidLicenseSeats = nameof(InvalidLicenseSeats);
		public const string NoActiveLicenses = nameof(NoActiveLicenses);
		public const string MaxActivationCountForUserExceeded = nameof(MaxActivationCountForUserExceeded);
		public const string InvalidLicenseExpiryDaysToInclude = nameof(InvalidLicenseExpiryDaysToInclude);
		public const string InvalidLicenseExpiryLimit = nameof(InvalidLicenseExpiryLimit);
		public const string InvalidApplicationAddons = nameof(InvalidApplicationAddons);
		/// <summary>
		/// LicenseAddonsMustBeUnique, which is plural, differs from ApplicationAddonMustBeUnique,
		/// which is singular and declared later.
		/// </summary>
		public const string LicenseAddonsMustBeUnique = nameof(LicenseAddonsMustBeUnique);
		public const string SeatsLessThanIssuedSeats = nameof(SeatsLessThanIssuedSeats);
		public const string AllSeatsIssued = nameof(AllSeatsIssued);

		public const string InvalidDesktopInstallationId = nameof(InvalidDesktopInstallationId);
		public const string InvalidRole = nameof(InvalidRole);

		/// <summary>
		/// These are NotFound codes for the main entities. Several have Deleted counterparts in the
		/// next group, so an entity that is gone and one that was never there can carry different
		/// values.
		/// </summary>
		public const string SiteNotFound = nameof(SiteNotFound);
		public const string SiteUserNotFound = nameof(SiteUserNotFound);
		public const string UserNotFound = nameof(UserNotFound);
		public const string DeviceNotFound = nameof(DeviceNotFound);
		public const string ApplicationNotFound = nameof(ApplicationNotFound);
		public const string LicenseDeleted = nameof(LicenseDeleted);
		public const string LicenseNotFound = nameof(LicenseNotFound);
		public const string LicenseForUserNotFound = nameof(LicenseForUserNotFound);
		public const string DesktopInstallationNotFound = nameof(DesktopInstallationNotFound);
		public const string NoLicenseAvailable = nameof(NoLicenseAvailable);
		public const string DomainNotFound = nameof(DomainNotFound);
		public const string UserInviterNotFound = nameof(UserInviterNotFound);

		/// <summary>
		/// SiteTypeInvalid puts Invalid last, unlike InvalidSiteName and most other codes, so its
		/// text starts with Site.
		/// </summary>
		public const string SiteDeleted = nameof(SiteDeleted);
		public const string SiteTypeInvalid = nameof(SiteTypeInvalid);
		public const string UserDeleted = nameof(UserDeleted);
		public const string DeviceDeleted = nameof(DeviceDeleted);
		public const string UserInviterDeleted = nameof(UserInviterDeleted);

		// DELETE Validation
		public const string SiteNotDeleted = nameof(SiteNotDeleted);
		/// <summary>
		/// The NotDeleted codes are the opposites of the Deleted codes above; UserNotDeleted and
		/// UserDeleted differ only by Not.
		/// </summary>
		public const string UserNotDeleted = nameof(UserNotDeleted);
		public const string DeviceNotDeleted = nameof(DeviceNotDeleted);

		/// <summary>
		/// SiteServiceUserNotFound sits among these AlreadyExists codes even though it is a
		/// NotFound value.
		/// </summary>
		public const string DeviceAlreadyExists = nameof(DeviceAlreadyExists);
		public const string SiteAlreadyExists = nameof(SiteAlreadyExists);
		public const string SiteUserAlreadyExists = nameof(SiteUserAlreadyExists);
		public const string SiteServiceUserNotFound = nameof(SiteServiceUserNotFound);
		public const string UserAlreadyExists = nameof(UserAlreadyExists);
		public const string DomainAlreadyExists = nameof(DomainAlreadyExists);
		public const string ApplicationAlreadyExists = nameof(ApplicationAlreadyExists);
		public const string LicenseUserAlreadyExists = nameof(LicenseUserAlreadyExists);

		/// <summary>
		/// The CannotChange codes come first, then TooLong codes for many fields. Each TooLong
		/// value is separate from its Invalid counterpart, for example EmailTooLong and
		/// InvalidEmail.
		/// </summary>
		public const string CannotChangeServiceUser = nameof(CannotChangeServiceUser);
		public const string CannotChangeDeviceType = nameof(CannotChangeDeviceType);
		public const string CannotChangeIdp = nameof(CannotChangeIdp);
		public const string CustomerNameTooLong = nameof(CustomerNameTooLong);
		public const string DeviceNameTooLong = nameof(DeviceNameTooLong);
		public const string EmailTooLong = nameof(EmailTooLong);
		public const string FirstNameTooLong = nameof(FirstNameTooLong);
		public const string JobRoleTooLong = nameof(JobRoleTooLong);
		public const string LastNameTooLong = nameof(LastNameTooLong);
		public const string OrganizationTooLong = nameof(OrganizationTooLong);
		public const string PhoneTooLong = nameof(PhoneTooLong);
		public const string ServiceUserOwnerTooLong = nameof(ServiceUserOwnerTooLong);
		public const string ServiceUserPurposeTooLong = nameof(ServiceUserPurposeTooLong);
		public const string SiteServiceUserPurposeTooLong = nameof(SiteServiceUserPurposeTooLong);
		public const string ServicePrincipalOwnerTooLong = nameof(ServicePrincipalOwnerTooLong);
		public const string ServicePrincipalPurposeTooLong = nameof(ServicePrincipalPurposeTooLong);
		public const string SiteNameTooLong = nameof(SiteNameTooLong);
		public const string UsernameTooLong = nameof(UsernameTooLong);
		public const string DeviceComputerNameTooLong = nameof(DeviceComputerNameTooLong);
		public const string ApplicationCodeTooLong = nameof(ApplicationCodeTooLong);
		public const string ApplicationNameTooLong = nameof(ApplicationNameTooLong);
		/// <summary>
		/// The cloud application and device LicenseLimitExceeded values each have an
		/// ExistingDeleted twin, while DesktopApplicationLicenseLimitExceeded has none.
		/// </summary>
		public const string CloudApplicationLicenseLimitExceeded = nameof(CloudApplicationLicenseLimitExceeded);
		public const string CloudApplicationLicenseLimitExceededExistingDeleted = nameof(CloudApplicationLicenseLimitExceededExistingDeleted);
		public const string DeviceLicenseLimitExceeded = nameof(DeviceLicenseLimitExceeded);
		public const string DeviceLicenseLimitExceededExistingDeleted = nameof(DeviceLicenseLimitExceededExistingDeleted);
		public const string UserLinkedToADevice = nameof(UserLinkedToADevice);
		public const string DesktopApplicationLicenseLimitExceeded = nameof(DesktopApplicationLicenseLimitExceeded);
		public const string IntegrationContactNameTooLong = nameof(IntegrationContactNameTooLong);
		public const string ClientIdTooLong = nameof(ClientIdTooLong);

		/// <summary>
		/// UserIsServiceUser and UserIsNotServiceUser, declared below, are opposite values one line
		/// apart.
		/// </summary>
		public const string ClientNotFound = nameof(ClientNotFound);
		public const string EmailCannotBeSpecified = nameof(EmailCannotBeSpecified);
		public const string EmailContainsUppercase = nameof(EmailContainsUppercase);
		public const string EmailDoesNotMatchUsername = nameof(EmailDoesNotMatchUsername);
		public const string NonGalmevoExternalAccountSetEmail = nameof(NonGalmevoExternalAccountSetEmail);
		public const string PhoneContainsNonDigits = nameof(PhoneContainsNonDigits);
		public const string SiteDeviceLimitExceeded = nameof(SiteDeviceLimitExceeded);
		public const string UserAlreadyAssociatedWithDevice = nameof(UserAlreadyAssociatedWithDevice);
		public const string UserIsServiceUser = nameof(UserIsServiceUser);
		public const string UserIsNotServiceUser = nameof(UserIsNotServiceUser);
		public const string UserIsExtGalmevoUser = nameof(UserIsExtGalmevoUser);
		public const string UserIsServicePrincipal = nameof(UserIsServicePrincipal);
		public const string UsernameContainsUppercase = nameof(UsernameContainsUppercase);
		public const string InvalidProviderUser = nameof(InvalidProviderUser);

		/// <summary>
		/// These codes line up with the ComputerHash, ComputerName, LocalUsername,
		/// ApplicationVersion, ApplicationStage and SigningThumbprint fields of
		/// DesktopInstallationLicenseActivation.
		/// </summary>
		public const string InvalidComputerHash = nameof(InvalidComputerHash);
		public const string InvalidInstallationComputerName = nameof(InvalidInstallationComputerName);
		public const string InvalidLocalUsername = nameof(InvalidLocalUsername);
		public const string InvalidApplicationVersion = nameof(InvalidApplicationVersion);
		public const string InvalidApplicationStage = nameof(InvalidApplicationStage);
		public const string InvalidSigningThumbprint = nameof(InvalidSigningThumbprint);
		public const string NoLicenseAssigned = nameof(NoLicenseAssigned);
		public const string LicenseExpired = nameof(LicenseExpired);
		public const string ApplicationDeleted = nameof(ApplicationDeleted);
		public const string MaxInstallationsExceeded = nameof(MaxInstallationsExceeded);
		public const string ApplicationNotLicensable = nameof(ApplicationNotLicensable);
		public const string UserRolesEmpty = nameof(UserRolesEmpty);
		public const string DesktopInstallationExpired = nameof(DesktopInstallationExpired);
		public const string DesktopInstallationDeleted = nameof(DesktopInstallationDeleted);
		public const string DesktopInstallationNoLicenseUser = nameof(DesktopInstallationNoLicenseUser);
		/// <summary>
		/// ApplicationAddonInvalid puts Invalid last, unlike InvalidApplicationAddons above, so the
		/// two strings differ in word order as well as number.
		/// </summary>
		public const string ApplicationTypeDoesNotSupportAddons = nameof(ApplicationTypeDoesNotSupportAddons);
		public const string ApplicationAddonLimitExceeded = nameof(ApplicationAddonLimitExceeded);
		public const string ApplicationAddonTooLong = nameof(ApplicationAddonTooLong);
		public const string ApplicationAddonContainsUppercase = nameof(ApplicationAddonContainsUppercase);
		public const string ApplicationAddonInvalid = nameof(ApplicationAddonInvalid);
		public const string ApplicationAddonMustBeUnique = nameof(ApplicationAddonMustBeUnique);

		/// <summary>
		/// These codes line up with the ReferenceId, CreatedByUsername and DaysToExpire fields of
		/// UserInvitationPost. The constant's text reads CreateBy, while the field is
		/// CreatedByUsername.
		/// </summary>
		public const string InvalidReferenceId = nameof(InvalidReferenceId);
		public const string InvalidCreateByUsername = nameof(InvalidCreateByUsername);
		public const string DaysToExpireTooFew = nameof(DaysToExpireTooFew);
		public const string DaysToExpireTooMany = nameof(DaysToExpireTooMany);
		public const string InvalidUserInvitationId = nameof(InvalidUserInvitationId);

		/// <summary>
		/// The invitation state codes give NotFound, Deleted, Accepted and not belonging to the
		/// inviter each their own value.
		/// </summary>
		public const string UserInvitationNotFound = nameof(UserInvitationNotFound);
		public const string UserInvitationDeleted = nameof(UserInvitationDeleted);
		public const string UserInvitationAccepted = nameof(UserInvitationAccepted);
		public const string UserInvitationDoesNotBelongToInviter = nameof(UserInvitationDoesNotBelongToInviter);
		public const string InvalidScopes = nameof(InvalidScopes);

		// v4
		public const string ClientAlreadyExists = nameof(ClientAlreadyExists);
		/// <summary>
		/// InvalidClientName and ClientNameTooLong are separate from InvalidClientId and
		/// ClientIdTooLong, which are declared earlier.
		/// </summary>
		public const string InvalidClientName = nameof(InvalidClientName);
		public const string ClientNameTooLong = nameof(ClientNameTooLong);

		/// <summary>
		/// These codes line up with the ClientPost fields Type, AllowedGrantTypes, RequirePkce,
		/// AllowOfflineAccess, RedirectUris, AllowedCorsOrigins, AllowedScopes and
		/// RefreshTokenUsage.
		/// </summary>
		public const string InvalidClientType = nameof(InvalidClientType);
		public const string InvalidAllowedGrantTypes = nameof(InvalidAllowedGrantTypes);
		public const string InvalidRequirePkce = nameof(InvalidRequirePkce);
		public const string InvalidAllowOfflineAccess = nameof(InvalidAllowOfflineAccess);
		public const string InvalidRedirectUris = nameof(InvalidRedirectUris);
		public const string InvalidAllowedCorsOrigins = nameof(InvalidAllowedCorsOrigins);
		public const string InvalidAllowedScopes = nameof(InvalidAllowedScopes);
		public const string InvalidRefreshTokenUsage = nameof(InvalidRefreshTokenUsage);
		/// <summary>
		/// The lifetime codes come in TooSmall and TooLarge pairs for AccessTokenLifetime and
		/// AbsoluteRefreshTokenLifetime, the two int lifetimes on ClientPost.
		/// </summary>
		public const string AccessTokenLifetimeTooSmall = nameof(AccessTokenLifetimeTooSmall);
		public const string AbsoluteRefreshTokenLifetimeTooSmall = nameof(AbsoluteRefreshTokenLifetimeTooSmall);
		public const string RedirectUriTooLong = nameof(RedirectUriTooLong);
		public const string AllowedCorsOriginTooLong = nameof(AllowedCorsOriginTooLong);
		public const string AccessTokenLifetimeTooLarge = nameof(AccessTokenLifetimeTooLarge);
		public const string AbsoluteRefreshTokenLifetimeTooLarge = nameof(AbsoluteRefreshTokenLifetimeTooLarge);

		public const string ClientSecretNotFound = nameof(ClientSecretNotFound);
		public const string InvalidPermission = nameof(InvalidPermission);
		public const string InsufficientPermission = nameof(InsufficientPermission);

		/// <summary>
		/// InvalidRoleCode, RoleNotFound, and InvalidRole and InvalidRoles declared elsewhere, are
		/// four distinct strings.
		/// </summary>
		public const string InvalidRoleCode = nameof(InvalidRoleCode);
		public const string RoleNotFound = nameof(RoleNotFound);

		/// <summary>
		/// UserRoleNotGlobal contrasts with SiteUserRoleGlobal, SiteGroupUserRoleGlobal and
		/// UserHasGlobalRole, which are declared below.
		/// </summary>
		public const string UserRoleNotFound = nameof(UserRoleNotFound);
		public const string UserRoleAlreadyExists = nameof(UserRoleAlreadyExists);
		public const string UserRoleNotGlobal = nameof(UserRoleNotGlobal);

		/// <summary>
		/// There is one NotAllowed code for each account kind named: Galmevo, Customer and
		/// ServiceUser.
		/// </summary>
		public const string GalmevoAccountNotAllowed = nameof(GalmevoAccountNotAllowed);
		public const string CustomerAccountNotAllowed = nameof(CustomerAccountNotAllowed);
		public const string ServiceUserAccountNotAllowed = nameof(ServiceUserAccountNotAllowed);

		public const string InvalidPermissionSystemCode = nameof(InvalidPermissionSystemCode);
		public const string PermissionSystemNotFound = nameof(PermissionSystemNotFound);
		public const string SiteUserRoleGlobal = nameof(SiteUserRoleGlobal);
		public const string InvalidRoles = nameof(InvalidRoles);
		public const string DuplicateRoleCodes = nameof(DuplicateRoleCodes);
		public const string EmptyLicenseId = nameof(EmptyLicenseId);
		public const string SiteGroupUserRoleGlobal = nameof(SiteGroupUserRoleGlobal);

		public const string UserHasGlobalRole = nameof(UserHasGlobalRole);
		/// <summary>
		/// InvalidEnableAutoExtend lines up with LicensePost.EnableAutoExtend, and
		/// InvalidAllowAutoExtendLicense lines up with ApplicationPost.AllowAutoExtendLicense.
		/// </summary>
		public const string InvalidEnableAutoExtend = nameof(InvalidEnableAutoExtend);
		public const string InvalidAllowAutoExtendLicense = nameof(InvalidAllowAutoExtendLicense);
		public const string NoRoleOrLicenseChangesProvided = nameof(NoRoleOrLicenseChangesProvided);
		public const string InvalidUsersList = nameof(InvalidUsersList);
		public const string EmptyUsersList = nameof(EmptyUsersList);
		/// <summary>
		/// These two codes name the add and remove arrays on BulkSiteUserItemPost: RoleCodesToAdd
		/// and RoleCodesToRemove, and LicenseIdsToAdd and LicenseIdsToRemove.
		/// </summary>
		public const string RoleCodeInBothAddAndRemove = nameof(RoleCodeInBothAddAndRemove);
		public const string LicenseIdInBothAddAndRemove = nameof(LicenseIdInBothAddAndRemove);
		public const string InvalidUser = nameof(InvalidUser);
		public const string DuplicateUsernames = nameof(DuplicateUsernames);

		// v3porting Site User Permissions
		public const string V3RolesNotSupported = nameof(V3RolesNotSupported);

		public const string InvalidAccountType = nameof(InvalidAccountType);
		public const string SiteGroupNotAllowed = nameof(SiteGroupNotAllowed);
		public const string SiteNotAllowed = nameof(SiteNotAllowed);
		public const string InvalidPermissionFilter = nameof(InvalidPermissionFilter);

		/// <summary>
		/// The site and site group list codes follow the users list pattern above: an Invalid list,
		/// an Empty list, Duplicate ids and an Invalid item. NoRoleChangesProvided, unlike
		/// NoRoleOrLicenseChangesProvided, names roles only.
		/// </summary>
		public const string InvalidSitesList = nameof(InvalidSitesList);
		public const string EmptySitesList = nameof(EmptySitesList);
		public const string DuplicateSiteIds = nameof(DuplicateSiteIds);
		public const string InvalidSite = nameof(InvalidSite);
		public const string NoRoleChangesProvided = nameof(NoRoleChangesProvided);
		public const string InvalidSiteGroupsList = nameof(InvalidSiteGroupsList);
		public const string EmptySiteGroupsList = nameof(EmptySiteGroupsList);
		public const string InvalidSiteGroup = nameof(InvalidSiteGroup);
		public const string DuplicateSiteGroupIds = nameof(DuplicateSiteGroupIds);

		public const string UserHasSiteLicense = nameof(UserHasSiteLicense);
		public const string UserHasSiteRole = nameof(UserHasSiteRole);
		public const string UserHasActiveSiteUserInvitation = nameof(UserHasActiveSiteUserInvitation);
		/// <summary>
		/// HelixDeviceTypeMustUseClient pairs by name with the UseClient flag on
		/// DeviceRegistrationPost. InvalidLicenseChangeReason lines up with the ChangeReason fields
		/// on the license requests.
		/// </summary>
		public const string HelixDeviceTypeMustUseClient = nameof(HelixDeviceTypeMustUseClient);
		public const string DeviceClaimsMissing = nameof(DeviceClaimsMissing);
		public const string InvalidLicenseChangeReason = nameof(InvalidLicenseChangeReason);

		//v4.0 stage 2
		public const string GrasshopperDeviceTypeMustUseClient = nameof(GrasshopperDeviceTypeMustUseClient);
	}
}
