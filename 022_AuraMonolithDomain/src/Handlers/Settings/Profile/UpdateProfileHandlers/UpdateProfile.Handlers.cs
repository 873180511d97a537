/*
 * Twenty-one MediatR request handlers live here, each bound to one request type. Each one forwards
 * its request's Id and Value to one matching update method on an injected ProfileService and turns
 * the outcome into a BaseResponse. MediatR chooses the handler by the request type given to Send,
 * and each request type appears in only one handler in this file, so the handlers share no state
 * and need no call order. Every Handle awaits a single service call inside a try block: a normal
 * return gives a response built with true, and any exception gives one built with false and the
 * exception's message. Each class also nests a PrivateNames class that exposes the service
 * property's name as a string.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers
{
    /// <summary>
    /// Handles RequestUpdateProfileFLThickness by delegating to
    /// ProfileService.UpdateFLThicknessAsync. The handlers below copy this class line for line, so
    /// any change to its error handling or response shape has to be repeated in each of them to
    /// keep responses consistent.
    /// </summary>
    public class UpdateProfileFLThicknessHandler : IRequestHandler<RequestUpdateProfileFLThickness, BaseResponse>
    {
        /// <summary>
        /// The service is a protected virtual get-only property rather than a field, so a subclass
        /// can override the getter to supply another ProfileService. The base getter returns only
        /// what the public constructor stored, and nothing in the class reassigns it.
        /// </summary>
        protected virtual ProfileService _profileService { get; }

        /// <summary>
        /// This constructor leaves _profileService null. An instance built this way works only if a
        /// subclass overrides the property; otherwise the call in Handle throws
        /// NullReferenceException, and the catch turns that into a failed response instead of
        /// letting it surface.
        /// </summary>
        protected UpdateProfileFLThicknessHandler() { }

        /// <summary>
        /// A dependency injection container can use this constructor to build the handler. It
        /// stores the given service as is, with no null check, so a null argument shows up later as
        /// a failed response from Handle rather than as an error here.
        /// </summary>
        public UpdateProfileFLThicknessHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        /// <summary>
        /// The await sits inside the try, so both exceptions thrown synchronously by the call and
        /// faults of the returned task reach the catch. Id and Value pass through unchanged with no
        /// validation in this handler, so any range or existence check has to come from
        /// ProfileService.
        /// </summary>
        public async Task<BaseResponse> Handle(RequestUpdateProfileFLThickness request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateFLThicknessAsync(request.Id, request.Value);

                // This line runs only after UpdateFLThicknessAsync completed without throwing. The
                // response says only that no exception came back, not that anything was changed.
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Catching Exception turns every failure, including OperationCanceledException,
                // into a response built with false and ex.Message. The exception type, inner
                // exceptions and stack trace are dropped, so a caller of Send never sees an
                // exception from this handler and must inspect the response instead.
                return new BaseResponse(false, ex.Message);
            }
        }
        /// <summary>
        /// The property name is held as a string literal, not produced by nameof, so renaming
        /// _profileService does not update it. Any code that looks the member up by this string
        /// would then no longer find it.
        /// </summary>
        public static class PrivateNames
        {
            /// <summary>
            /// The expression body returns the same literal on every read. It must match the
            /// property declared above character for character, because that match is all that ties
            /// the two together.
            /// </summary>
            public static string _profileService => "_profileService";
        }
    }
    /// <summary>
    /// Routes RequestUpdateProfileGenerateBrim to UpdateGenerateBrimAsync and follows the
    /// FLThickness handler exactly, including its null-service behaviour when the protected
    /// constructor is used.
    /// </summary>
    public class UpdateProfileGenerateBrimHandler : IRequestHandler<RequestUpdateProfileGenerateBrim, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateBrimHandler() { }

        public UpdateProfileGenerateBrimHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateBrim request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateBrimAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // A failure from UpdateGenerateBrimAsync is reported only through this response,
                // with the message text as its only detail.
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// The name is close to the GenerateBrim handler, but this one calls
    /// UpdateGenerateBrimInHolesAsync. The generic request type, both constructor names and the
    /// service method all have to agree; if one is copied from the neighbouring class, the value
    /// goes to the wrong setting without any error.
    /// </summary>
    public class UpdateProfileGenerateBrimInHolesHandler : IRequestHandler<RequestUpdateProfileGenerateBrimInHoles, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateBrimInHolesHandler() { }

        public UpdateProfileGenerateBrimInHolesHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateBrimInHoles request, CancellationToken cancellationToken)
        {
            try
            {
                // Value reaches the service exactly as the request carried it. For a request whose
                // Value is out of range, whatever the service throws comes back as a false
                // response.
                await _profileService.UpdateGenerateBrimInHolesAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Pairs RequestUpdateProfileGenerateFiberInfill with UpdateGenerateFiberInfillAsync. The
    /// handler for fiber perimeters below is a separate request type, so the two settings are
    /// updated by separate Send calls.
    /// </summary>
    public class UpdateProfileGenerateFiberInfillHandler : IRequestHandler<RequestUpdateProfileGenerateFiberInfill, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateFiberInfillHandler() { }

        public UpdateProfileGenerateFiberInfillHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateFiberInfill request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateFiberInfillAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Pairs RequestUpdateProfileGenerateFiberPerimeters with UpdateGenerateFiberPerimetersAsync.
    /// Sending the fiber infill request never reaches this class, because MediatR matches the exact
    /// request type.
    /// </summary>
    public class UpdateProfileGenerateFiberPerimetersHandler : IRequestHandler<RequestUpdateProfileGenerateFiberPerimeters, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateFiberPerimetersHandler() { }

        public UpdateProfileGenerateFiberPerimetersHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateFiberPerimeters request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateFiberPerimetersAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Updates the internal support setting through UpdateGenerateInternalSupportAsync. It is
    /// independent of the GenerateSupport handler, and a change to one setting here never triggers
    /// the other.
    /// </summary>
    public class UpdateProfileGenerateInternalSupportHandler : IRequestHandler<RequestUpdateProfileGenerateInternalSupport, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateInternalSupportHandler() { }

        public UpdateProfileGenerateInternalSupportHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateInternalSupport request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateInternalSupportAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Calls UpdateGenerateOverhangInfillAsync. The overhang insets setting has its own handler and
    /// request type further down, so a caller that changes both must send two requests.
    /// </summary>
    public class UpdateProfileGenerateOverhangInfillHandler : IRequestHandler<RequestUpdateProfileGenerateOverhangInfill, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateOverhangInfillHandler() { }

        public UpdateProfileGenerateOverhangInfillHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateOverhangInfill request, CancellationToken cancellationToken)
        {
            try
            {
                // When the service throws, nothing in this handler retries, and the catch below
                // returns at once.
                await _profileService.UpdateGenerateOverhangInfillAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }
    /// <summary>
    /// Calls UpdateGenerateOverhangInsetsAsync with the request's Id and Value. Its response shape
    /// is identical to the overhang infill handler's.
    /// </summary>
    public class UpdateProfileGenerateOverhangInsetsHandler : IRequestHandler<RequestUpdateProfileGenerateOverhangInsets, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateOverhangInsetsHandler() { }

        public UpdateProfileGenerateOverhangInsetsHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateOverhangInsets request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateOverhangInsetsAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }
    /// <summary>
    /// Routes RequestUpdateProfileGenerateSkirt to UpdateGenerateSkirtAsync. The protected
    /// constructor and the overridable property behave as described for the first handler.
    /// </summary>
    public class UpdateProfileGenerateSkirtHandler : IRequestHandler<RequestUpdateProfileGenerateSkirt, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateSkirtHandler() { }

        public UpdateProfileGenerateSkirtHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateSkirt request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateSkirtAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// This is the bottom interface member of a group of three support handlers: bottom interface,
    /// general support and top interface. Each calls its own service method, and the order in which
    /// a caller sends the three requests is not enforced here.
    /// </summary>
    public class UpdateProfileGenerateSupportBottomInterfaceHandler : IRequestHandler<RequestUpdateProfileGenerateSupportBottomInterface, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateSupportBottomInterfaceHandler() { }

        public UpdateProfileGenerateSupportBottomInterfaceHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateSupportBottomInterface request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateSupportBottomInterfaceAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Routes RequestUpdateProfileGenerateSupport to UpdateGenerateSupportAsync. It does not touch
    /// the top or bottom interface settings, so those keep whatever values ProfileService already
    /// holds unless their own requests are sent.
    /// </summary>
    public class UpdateProfileGenerateSupportHandler : IRequestHandler<RequestUpdateProfileGenerateSupport, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateSupportHandler() { }

        public UpdateProfileGenerateSupportHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateSupport request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateSupportAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Routes the top interface request to UpdateGenerateSupportTopInterfaceAsync, mirroring the
    /// bottom interface handler above.
    /// </summary>
    public class UpdateProfileGenerateSupportTopInterfaceHandler : IRequestHandler<RequestUpdateProfileGenerateSupportTopInterface, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateSupportTopInterfaceHandler() { }

        public UpdateProfileGenerateSupportTopInterfaceHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateSupportTopInterface request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateSupportTopInterfaceAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Routes RequestUpdateProfileGenerateWipeTower to UpdateGenerateWipeTowerAsync, with the same
    /// success and failure responses as every other handler in this file.
    /// </summary>
    public class UpdateProfileGenerateWipeTowerHandler : IRequestHandler<RequestUpdateProfileGenerateWipeTower, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileGenerateWipeTowerHandler() { }

        public UpdateProfileGenerateWipeTowerHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGenerateWipeTower request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateGenerateWipeTowerAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Routes RequestUpdateProfileHolesExpansion to UpdateHolesExpansionAsync. Whatever type Value
    /// has, the handler only passes it on, so any conversion or unit handling happens outside this
    /// class.
    /// </summary>
    public class UpdateProfileHolesExpansionHandler : IRequestHandler<RequestUpdateProfileHolesExpansion, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileHolesExpansionHandler() { }

        public UpdateProfileHolesExpansionHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileHolesExpansion request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateHolesExpansionAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Calls UpdateInfillExtensionIntoPerimetersAsync. It is distinct from the FCellular
    /// extend-into-perimeters handler at the end of the file; the two names are alike, but they go
    /// to different service methods.
    /// </summary>
    public class UpdateProfileInfillExtensionIntoPerimetersHandler : IRequestHandler<RequestUpdateProfileInfillExtensionIntoPerimeters, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileInfillExtensionIntoPerimetersHandler() { }

        public UpdateProfileInfillExtensionIntoPerimetersHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileInfillExtensionIntoPerimeters request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateInfillExtensionIntoPerimetersAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// First of four FAnisogrid handlers: fill angle, fill density, rib placement and ribs angle.
    /// Each maps one request type to one service method, and none of them reads the value of
    /// another.
    /// </summary>
    public class UpdateProfileInfillFAnisogridFillAngleHandler : IRequestHandler<RequestUpdateProfileInfillFAnisogridFillAngle, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileInfillFAnisogridFillAngleHandler() { }

        public UpdateProfileInfillFAnisogridFillAngleHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileInfillFAnisogridFillAngle request, CancellationToken cancellationToken)
        {
            try
            {
                // Angle values are forwarded without normalisation; for example, if the request
                // carries 450, the service receives 450, not 90.
                await _profileService.UpdateInfillFAnisogridFillAngleAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Sends the FAnisogrid fill density value to UpdateInfillFAnisogridFillDensityAsync unchanged;
    /// any percentage or fraction convention belongs to the request contract or the service, not to
    /// this handler.
    /// </summary>
    public class UpdateProfileInfillFAnisogridFillDensityHandler : IRequestHandler<RequestUpdateProfileInfillFAnisogridFillDensity, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileInfillFAnisogridFillDensityHandler() { }

        public UpdateProfileInfillFAnisogridFillDensityHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileInfillFAnisogridFillDensity request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateInfillFAnisogridFillDensityAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }
    /// <summary>
    /// Forwards the FAnisogrid rib placement value to UpdateInfillFAnisogridRibPlacementAsync. No
    /// default is supplied here when the request's Value is unset.
    /// </summary>
    public class UpdateProfileInfillFAnisogridRibPlacementHandler : IRequestHandler<RequestUpdateProfileInfillFAnisogridRibPlacement, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileInfillFAnisogridRibPlacementHandler() { }

        public UpdateProfileInfillFAnisogridRibPlacementHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileInfillFAnisogridRibPlacement request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateInfillFAnisogridRibPlacementAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Forwards the FAnisogrid ribs angle, which is separate from the fill angle handled above;
    /// mixing up these two request types would update the other angle.
    /// </summary>
    public class UpdateProfileInfillFAnisogridRibsAngleHandler : IRequestHandler<RequestUpdateProfileInfillFAnisogridRibsAngle, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileInfillFAnisogridRibsAngleHandler() { }

        public UpdateProfileInfillFAnisogridRibsAngleHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileInfillFAnisogridRibsAngle request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateInfillFAnisogridRibsAngleAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// Routes RequestUpdateProfileInfillFCellularEW to UpdateInfillFCellularEWAsync. Like the
    /// others, it depends only on ProfileService and on the request's Id and Value members.
    /// </summary>
    public class UpdateProfileInfillFCellularEWHandler : IRequestHandler<RequestUpdateProfileInfillFCellularEW, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileInfillFCellularEWHandler() { }

        public UpdateProfileInfillFCellularEWHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileInfillFCellularEW request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateInfillFCellularEWAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }

    /// <summary>
    /// The last handler calls UpdateInfillFCellularExtendIntoPerimetersAsync. A new profile setting
    /// would follow this same pattern as a new class with its own request type, service method and
    /// nested PrivateNames.
    /// </summary>
    public class UpdateProfileInfillFCellularExtendIntoPerimetersHandler : IRequestHandler<RequestUpdateProfileInfillFCellularExtendIntoPerimeters, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        protected UpdateProfileInfillFCellularExtendIntoPerimetersHandler() { }

        public UpdateProfileInfillFCellularExtendIntoPerimetersHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileInfillFCellularExtendIntoPerimeters request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.UpdateInfillFCellularExtendIntoPerimetersAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // As in every handler, the caught exception is reduced to its message, so two
                // different failures with the same message text cannot be told apart from the
                // response.
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _profileService => "_profileService";
        }
    }
}
