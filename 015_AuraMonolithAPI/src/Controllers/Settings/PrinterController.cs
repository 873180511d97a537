/*
 * Exposes printer settings over HTTP. Every action hands a MediatR request to the injected
 * IMediator and wraps the returned BaseResponse in a 200 OK result. The actions fall into three
 * groups: whole-printer operations (read, limits, create, export, import, overwrite, delete,
 * update), per-setting Update actions that forward the bound request unchanged, and Commit, fix
 * and reset actions that rebuild a request from only the posted Id. The controller keeps no
 * printer state, and the handlers MediatR resolves for each request type do the work. Since every
 * result goes through Ok, success or failure reported inside BaseResponse must be read from the
 * body, not from the HTTP status.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Printer;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings
{
    /// <summary>
    /// [ApiController] makes attribute routing mandatory and infers [FromBody] for the complex
    /// request parameters. By default it also answers with a 400 and validation problem details
    /// before an action runs when binding or validation fails, so the action bodies below do not
    /// see an invalid model state. The [controller] token resolves to "Printer", giving
    /// "api/settings/Printer" as the prefix for the action routes below.
    /// </summary>
    [ApiController]
    [Route("api/settings/[controller]")]
    public class PrinterController : ControllerBase
    {
        /// <summary>
        /// This is the controller's only dependency, and every action dispatches through it.
        /// MediatR picks the handler by the runtime type of the request object, so each request
        /// class used below needs a registered handler, otherwise Send throws instead of returning
        /// a response.
        /// </summary>
        private readonly IMediator _mediator;

        /// <summary>
        /// Filled by dependency injection. The default controller activator creates a new
        /// controller instance for each request, so this class carries nothing from one call to the
        /// next.
        /// </summary>
        public PrinterController(IMediator mediator)
        {
            _mediator = mediator;
        }

        #region 主体Printer设置

        /// <summary>
        /// 读取所有印刷机
        /// </summary>
        /// <param name="request">请求体</param>
        [HttpPost("read-all-printers")]
        [RequestFormLimits(MultipartBodyLengthLimit = 209715200L)]
        [RequestSizeLimit(209715200L)]
        public async Task<IActionResult> ReadAllPrinters(RequestReadAllPrinters request)
        {
            // The attributes above raise this action's limits to 209715200 bytes (200 × 1024 ×
            // 1024, i.e. 200 MiB). RequestSizeLimit caps the whole request body, and
            // RequestFormLimits caps multipart form bodies when a form is read. The other actions
            // keep the server defaults. The bound request goes through unchanged, so any filtering
            // it implies is decided by its handler.
            BaseResponse<PrinterDTOs> response = await _mediator.Send(request);
            // Ok wraps the response object in a 200 result that the configured output formatter
            // serializes. This happens whatever the BaseResponse says about success.
            return Ok(response);
        }

        /// <summary>
        /// 获取印刷机限定
        /// </summary>
        [HttpPost("get-printer-limits")]
        public async Task<IActionResult> GetPrinterLimits()
        {
            // No request body is bound or forwarded. A new, empty RequestGetPrinterLimits is built
            // here, so the action is a POST that needs no input, and the limits come back typed as
            // BaseResponse<PrinterLimits>.
            BaseResponse<PrinterLimits> response = await _mediator.Send(new RequestGetPrinterLimits());
            // Same wrapping as the other actions: a 200 whose body is the BaseResponse, so a
            // client checks the body for the outcome.
            return Ok(response);
        }

        /// <summary>
        /// 创建印刷机
        /// </summary>
        /// <param name="request">请求体</param>
        [HttpPost("create-printer")]
        public async Task<IActionResult> CreatePrinter(RequestCreateSettings request)
        {
            // The flat RequestCreateSettings body is reshaped into a RequestCreatePrinter. UserId,
            // CompanyId and OriginalApTemplateId are lifted out as separate constructor arguments,
            // and the whole body is passed along too, so the handler receives these three values
            // both ways. No check is made here. If the client omits OriginalApTemplateId, whatever
            // default that property holds is passed on as is.
            RequestCreatePrinter createRequest=new RequestCreatePrinter(request.UserId, request.CompanyId, request, request.OriginalApTemplateId);
            // Unlike the per-setting updates, this returns BaseResponse<PrinterDTO>, so the
            // created printer's data travels back in the response body.
            BaseResponse<PrinterDTO> response = await _mediator.Send(createRequest);
            return Ok(response);
        }

        /// <summary>
        /// 导出印刷机
        /// </summary>
        /// <param name="request">请求体</param>
        [HttpPost("export-printer")]
        public async Task<IActionResult> ExportPrinter(RequestExportPrinter request)
        {
            // Export returns BaseResponse<ExportPrinterResponse>. The bound RequestExportPrinter
            // is forwarded without any shaping in this action.
            BaseResponse<ExportPrinterResponse> response =await _mediator.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// 导入印刷机
        /// </summary>
        /// <param name="request">请求体</param>
        [HttpPost("import-printer")]
        public async Task<IActionResult> ImportPrinter(RequestImportPrinter request)
        {
            // Import returns BaseResponse<ImportPrinterResponse>, the same response type the
            // template import below returns, so one client model can read both.
            BaseResponse<ImportPrinterResponse> response =await _mediator.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// 导入原厂模板印刷机
        /// </summary>
        /// <param name="request">请求体</param>
        [HttpPost("import-printer-ap")]
        public async Task<IActionResult> ImportPrinterAp(RequestImportPrinterAp request)
        {
            // This differs from ImportPrinter only in the request type, RequestImportPrinterAp.
            // That type is what makes MediatR route it to a different handler, while the response
            // shape stays ImportPrinterResponse.
            BaseResponse<ImportPrinterResponse> response =await _mediator.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// 覆盖原厂模板印刷机
        /// </summary>
        [HttpPost("overwrite-ap-printer")]
        public async Task<IActionResult> OverwriteApPrinter(RequestOverwriteApPrinter request)
        {
            // The overwrite returns BaseResponse<ExportPrinterResponse>, the same type
            // ExportPrinter returns, rather than an import response or a plain BaseResponse.
            BaseResponse<ExportPrinterResponse> response =await _mediator.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// 删除印刷机
        /// </summary>
        /// <param name="request">请求体参数</param>
        [HttpPost("delete-printer")]
        public async Task<IActionResult> DeletePrinter(RequestDeletePrinter request)
        {
            // Deletion reports through the non-generic BaseResponse, so no printer data comes
            // back, only what that base type carries.
            BaseResponse response =await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 确认印刷机修改
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> FixChangesPrinter(RequestCommitSettings request)
        {
            // Only request.Id is forwarded, so any other fields of the posted
            // RequestCommitSettings are dropped before a handler sees them. The same body model is
            // used by ResetChangesPrinter and by every Commit action further down.
            BaseResponse response = await _mediator.Send(new RequestFixChangesPrinter(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 重置印刷机修改
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> ResetChangesPrinter(RequestCommitSettings request)
        {
            // This mirrors FixChangesPrinter: same Id-only body, but it sends
            // RequestResetChangesPrinter, so the two actions differ only in which handler MediatR
            // picks.
            BaseResponse response = await _mediator.Send(new RequestResetChangesPrinter(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机
        /// </summary>
        [HttpPost("update-printer")]
        public async Task<IActionResult> UpdatePrinter(RequestUpdatePrinter request)
        {
            // UpdatePrinter forwards a whole RequestUpdatePrinter in one call, while the actions
            // that follow each send a request type tied to a single setting. All of them return
            // the non-generic BaseResponse.
            BaseResponse response =await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机名称
        /// </summary>
        [HttpPost("update-printer-name")]
        public async Task<IActionResult> UpdatePrinterName(RequestUpdatePrinterName request)
        {
            // The bound RequestUpdatePrinterName goes through unchanged. CommitPrinterName further
            // down sends a separate Id-only request for the same setting.
            BaseResponse response =await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机水平行进速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterTravelSpeedXY(RequestUpdatePrinterTravelSpeedXY request)
        {
            // One request type covers both horizontal axes for travel speed, while the Z travel
            // speed has its own action next. CommitPrinterTravelSpeedXY below sends an Id-only
            // request for this setting.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机垂直行进速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterTravelSpeedZ(RequestUpdatePrinterTravelSpeedZ request)
        {
            // Z travel speed is updated separately from XY, so a client changing both makes two
            // calls, and each reports its outcome in its own BaseResponse.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机X尺寸
        /// </summary>
        public async Task<IActionResult> UpdatePrinterAreaSizeX(RequestUpdatePrinterAreaSizeX request)
        {
            // Build-area size is split by axis: X, Y and Z each have their own request type and
            // action. Resizing all three therefore takes three independent calls, and this
            // controller does not make them succeed or fail together.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机Y尺寸
        /// </summary>
        public async Task<IActionResult> UpdatePrinterAreaSizeY(RequestUpdatePrinterAreaSizeY request)
        {
            // This is the Y-axis counterpart of UpdatePrinterAreaSizeX. Only the request type
            // differs, and that type alone selects the handler.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机Z尺寸
        /// </summary>
        public async Task<IActionResult> UpdatePrinterAreaSizeZ(RequestUpdatePrinterAreaSizeZ request)
        {
            // Z-axis size. Like the other per-setting updates, it returns the non-generic
            // BaseResponse with no printer data in a typed payload.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机回家X位置
        /// </summary>
        public async Task<IActionResult> UpdatePrinterHomeXPosition(RequestUpdatePrinterHomeXPosition request)
        {
            // Home position follows the same per-axis split as area size, with X, Y and Z as
            // separate actions and separate Commit actions below.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机回家Y位置
        /// </summary>
        public async Task<IActionResult> UpdatePrinterHomeYPosition(RequestUpdatePrinterHomeYPosition request)
        {
            // Y home position. The bound request is passed through without being copied or checked
            // in this action.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// 更新打印机回家Z位置
        /// </summary>
        public async Task<IActionResult> UpdatePrinterHomeZPosition(RequestUpdatePrinterHomeZPosition request)
        {
            // Z home position completes the per-axis set. It is committed later by
            // CommitPrinterHomeZPosition using only the Id.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机是否热仓室
        /// </summary>
        public async Task<IActionResult> UpdatePrinterHasHeatedChamber(RequestUpdatePrinterHasHeatedChamber request)
        {
            // The heated-chamber flag, the chamber index and the chamber heat-up speed are three
            // separate settings with three actions. This controller does not tie them together, so
            // any dependency between them is left to their handlers.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新热仓室索引
        /// </summary>
        public async Task<IActionResult> UpdatePrinterHeatedChamberIndex(RequestUpdatePrinterHeatedChamberIndex request)
        {
            // The chamber index is forwarded as bound. Any range check on it happens in request
            // validation or in its handler, not in this action.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新热仓室升温速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterChamberHeatupSpeed(RequestUpdatePrinterChamberHeatupSpeed request)
        {
            // Chamber heat-up speed, the third of the chamber settings. It is committed by
            // CommitPrinterChamberHeatupSpeed.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新加热平台
        /// </summary>
        public async Task<IActionResult> UpdatePrinterHasHeatedTable(RequestUpdatePrinterHasHeatedTable request)
        {
            // The heated-table flag and the table heat-up speed mirror the chamber pair above: two
            // actions and two request types, with no coupling made here.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新加热平台升温速率
        /// </summary>
        public async Task<IActionResult> UpdatePrinterTableHeatupSpeed(RequestUpdatePrinterTableHeatupSpeed request)
        {
            // Table heat-up speed. It is sent independently of the heated-table flag, so the order
            // in which a client sends the two is not enforced by this controller.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机附加回抽
        /// </summary>
        public async Task<IActionResult> UpdatePrinterAdditionalRetract(RequestUpdatePrinterAdditionalRetract request)
        {
            // The tool-change and retract settings (additional retract, unretract before tool
            // change, Z lift on tool change) each travel in their own request type. The controller
            // only forwards them.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机换头前反回抽
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDoUnretractBeforeToolChange(RequestUpdatePrinterDoUnretractBeforeToolChange request)
        {
            // Unretract before tool change. Forwarded unchanged and committed later by its own
            // Id-only action.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机换头时抬升Z轴
        /// </summary>
        public async Task<IActionResult> UpdatePrinterZLiftOnToolchange(RequestUpdatePrinterZLiftOnToolchange request)
        {
            // Z lift on tool change. It shares nothing with the two retract actions above except
            // the response type.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机使用加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterUseAccelerations(RequestUpdatePrinterUseAccelerations request)
        {
            // UseAccelerations is one setting, and each per-feature acceleration below has its own
            // action. Nothing in this controller stops a client from updating those values
            // whatever this setting holds.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机外壁加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterInset0Acceleration(RequestUpdatePrinterInset0Acceleration request)
        {
            // The per-feature acceleration actions from here on are identical in shape and differ
            // only in request type. Adding another one means a new request class, a registered
            // handler and an action like this one.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机悬挂实心填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterOverhangSolidInfillAcceleration(RequestUpdatePrinterOverhangSolidInfillAcceleration request)
        {
            // Overhang solid infill acceleration, forwarded as bound. Its commit counterpart is
            // CommitPrinterOverhangSolidInfillAcceleration.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机内XP壁加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterInsetXPAcceleration(RequestUpdatePrinterInsetXPAcceleration request)
        {
            // Acceleration for the XP inset. The request type name is the only thing
            // distinguishing it from the XF inset action further down.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机实心填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterSolidInfillAcceleration(RequestUpdatePrinterSolidInfillAcceleration request)
        {
            // Solid infill acceleration. The top, bottom, bridge and overhang variants around it
            // are separate settings with separate request types.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机最顶部实心填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterTopMostSolidInfillAcceleration(RequestUpdatePrinterTopMostSolidInfillAcceleration request)
        {
            // Top-most solid infill acceleration, followed by the top-intermediate one. The two
            // are updated in separate calls.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机顶部中间实心填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterTopIntermediateSolidInfillAcceleration(RequestUpdatePrinterTopIntermediateSolidInfillAcceleration request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机底部中间实心填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterBottomIntermediateSolidInfillAcceleration(RequestUpdatePrinterBottomIntermediateSolidInfillAcceleration request)
        {
            // Bottom-intermediate solid infill acceleration is sent unchanged in its own request
            // type, like its neighbours.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机最底部实心填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterBottomMostSolidInfillAcceleration(RequestUpdatePrinterBottomMostSolidInfillAcceleration request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机桥实心填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterBridgeSolidInfillAcceleration(RequestUpdatePrinterBridgeSolidInfillAcceleration request)
        {
            // Bridge solid infill acceleration. It returns the same non-generic BaseResponse as
            // every other per-setting update.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机底部实心填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterBottomSolidInfillAcceleration(RequestUpdatePrinterBottomSolidInfillAcceleration request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机胞状填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterCellularInfillAcceleration(RequestUpdatePrinterCellularInfillAcceleration request)
        {
            // Cellular infill acceleration, forwarded without change.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机内XF壁加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterInsetXFAcceleration(RequestUpdatePrinterInsetXFAcceleration request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机纤维填充加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterFiberInfillAcceleration(RequestUpdatePrinterFiberInfillAcceleration request)
        {
            // Fiber infill acceleration. Fiber preparation acceleration further down is a separate
            // setting with its own request.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机擦拭塔加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterWipeTowerAcceleration(RequestUpdatePrinterWipeTowerAcceleration request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机纤维制备加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterFiberPreparationAcceleration(RequestUpdatePrinterFiberPreparationAcceleration request)
        {
            // Fiber preparation acceleration. Committed by
            // CommitPrinterFiberPreparationAcceleration using only the Id.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机裙带加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterSkirtAcceleration(RequestUpdatePrinterSkirtAcceleration request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机帽沿加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterBrimAcceleration(RequestUpdatePrinterBrimAcceleration request)
        {
            // Brim acceleration, updated separately from the skirt acceleration above it.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机支撑岛加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterSupportIslandAcceleration(RequestUpdatePrinterSupportIslandAcceleration request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机支撑岛界面加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterSupportIslandInterfaceAcceleration(RequestUpdatePrinterSupportIslandInterfaceAcceleration request)
        {
            // Support island interface acceleration is distinct from the support island
            // acceleration just above. Each needs its own call.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机常规加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterRegularAcceleration(RequestUpdatePrinterRegularAcceleration request)
        {
            // Regular acceleration ends the per-feature acceleration group. The default per-axis
            // accelerations further down are separate settings with their own actions.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机使用jerks
        /// </summary>
        public async Task<IActionResult> UpdatePrinterUseJerks(RequestUpdatePrinterUseJerks request)
        {
            // UseJerks comes before the inset-0 and regular jerk actions, in the same
            // switch-then-values layout as UseAccelerations, and it is just as independent of them
            // here.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机外壁jerk
        /// </summary>
        public async Task<IActionResult> UpdatePrinterInset0Jerk(RequestUpdatePrinterInset0Jerk request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机常规jerk
        /// </summary>
        public async Task<IActionResult> UpdatePrinterRegularJerk(RequestUpdatePrinterRegularJerk request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机运动学类型
        /// </summary>
        public async Task<IActionResult> UpdatePrinterKinematicsType(RequestUpdatePrinterKinematicsType request)
        {
            // Kinematics type is forwarded as bound. Which values are allowed is not checked in
            // this action.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机块缓冲区大小
        /// </summary>
        public async Task<IActionResult> UpdatePrinterBlocksBufferSize(RequestUpdatePrinterBlocksBufferSize request)
        {
            // Blocks buffer size, sent unchanged, with the outcome reported in the response body
            // under a 200 status.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认回抽加速度
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultAccelerationRetract(RequestUpdatePrinterDefaultAccelerationRetract request)
        {
            // Default accelerations are split into retract plus one action per axis (X, Y, Z and
            // E), each with its own request type. The matching Commit actions below follow the
            // same split.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认加速度X
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultAccelerationX(RequestUpdatePrinterDefaultAccelerationX request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认加速度Y
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultAccelerationY(RequestUpdatePrinterDefaultAccelerationY request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认加速度Z
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultAccelerationZ(RequestUpdatePrinterDefaultAccelerationZ request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认加速度E
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultAccelerationE(RequestUpdatePrinterDefaultAccelerationE request)
        {
            // E-axis default acceleration, the last of the four per-axis default accelerations.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认jerkX
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultJerkX(RequestUpdatePrinterDefaultJerkX request)
        {
            // Default jerks use the same X, Y, Z and E split as the default accelerations, so
            // setting all four takes four calls.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认jerkY
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultJerkY(RequestUpdatePrinterDefaultJerkY request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认jerkZ
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultJerkZ(RequestUpdatePrinterDefaultJerkZ request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机默认jerkE
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDefaultJerkE(RequestUpdatePrinterDefaultJerkE request)
        {
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机后处理器类型
        /// </summary>
        public async Task<IActionResult> UpdatePrinterPostprocessorType(RequestUpdatePrinterPostprocessorType request)
        {
            // Postprocessor type, forwarded unchanged to its handler.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机使用相对挤压距离
        /// </summary>
        public async Task<IActionResult> UpdatePrinterUseRelativeExtrusionDistances(RequestUpdatePrinterUseRelativeExtrusionDistances request)
        {
            // Relative extrusion distances. Committed later by its own Id-only action.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机开始G代码
        /// </summary>
        public async Task<IActionResult> UpdatePrinterStartGCode(RequestUpdatePrinterStartGCode request)
        {
            // Unlike ReadAllPrinters, this action keeps the server's default request size limit,
            // which bounds how much start G-code text one call can carry.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机结束G代码
        /// </summary>
        public async Task<IActionResult> UpdatePrinterEndGCode(RequestUpdatePrinterEndGCode request)
        {
            // End G-code is sent through its own action and request type, independently of the
            // start G-code.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新印刷机描述
        /// </summary>
        public async Task<IActionResult> UpdatePrinterDescription(RequestUpdatePrinterDescription request)
        {
            // Description update. CommitPrinterDescription, the last action in the file, sends an
            // Id-only request for it.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }
        
        /// <summary>
        /// 更新打印机版本
        /// </summary>
        public async Task<IActionResult> UpdatePrinterVersion(RequestUpdatePrinterVersion request)
        {
            // Version update, forwarded like the others and answered with the non-generic
            // BaseResponse.
            BaseResponse response = await _mediator.Send(request);
            return Ok(response);
        }

        #endregion
        
        #region 外观Printer设置
        
        /// <summary>
        /// 提交名称修改
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterName(RequestCommitSettings request)
        {
            // Each Commit action below builds its request from request.Id alone, so value fields
            // posted alongside the Id never reach the handler. The request type alone tells
            // MediatR which setting is meant.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterName(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerTravelSpeedXY
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterTravelSpeedXY(RequestCommitSettings request)
        {
            // Commit for the XY travel speed. A new request object is constructed rather than
            // passing the posted one along, because the commit request types are distinct from
            // RequestCommitSettings.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterTravelSpeedXY(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerTravelSpeedZ
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterTravelSpeedZ(RequestCommitSettings request)
        {
            // Z travel speed commit. It is separate from the XY commit, so committing both takes
            // two calls with the same Id.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterTravelSpeedZ(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerAreaSizeX
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterAreaSizeX(RequestCommitSettings request)
        {
            // Area size commits are per axis like the updates, so committing X, Y and Z takes
            // three calls with the same Id.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterAreaSizeX(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerAreaSizeY
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterAreaSizeY(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterAreaSizeY(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerAreaSizeZ
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterAreaSizeZ(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterAreaSizeZ(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerHomeXPosition
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterHomeXPosition(RequestCommitSettings request)
        {
            // Home position commits are split per axis in the same way, one request type for each
            // of X, Y and Z.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterHomeXPosition(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerHomeYPosition
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterHomeYPosition(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterHomeYPosition(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// 提交printerHomeZPosition
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterHomeZPosition(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterHomeZPosition(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerHasHeatedChamber
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterHasHeatedChamber(RequestCommitSettings request)
        {
            // The chamber flag, index and heat-up speed have separate commit actions, each sending
            // only the Id with its own request type.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterHasHeatedChamber(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerHeatedChamberIndex
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterHeatedChamberIndex(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterHeatedChamberIndex(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerChamberHeatupSpeed
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterChamberHeatupSpeed(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterChamberHeatupSpeed(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerHasHeatedTable
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterHasHeatedTable(RequestCommitSettings request)
        {
            // The heated-table flag and the table heat-up speed are committed in two separate
            // Id-only calls.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterHasHeatedTable(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerTableHeatupSpeed
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterTableHeatupSpeed(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterTableHeatupSpeed(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerAdditionalRetract
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterAdditionalRetract(RequestCommitSettings request)
        {
            // The retract and tool-change commits (additional retract, unretract before tool
            // change, Z lift) each build their own request from the Id.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterAdditionalRetract(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDoUnretractBeforeToolChange
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDoUnretractBeforeToolChange(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDoUnretractBeforeToolChange(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerZLiftOnToolchange
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterZLiftOnToolchange(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterZLiftOnToolchange(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerUseAccelerations
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterUseAccelerations(RequestCommitSettings request)
        {
            // Committing the acceleration switch and committing the per-feature accelerations are
            // separate calls. Nothing here orders them, so a client that needs both committed must
            // send both requests.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterUseAccelerations(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerInset0Acceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterInset0Acceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterInset0Acceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerOverhangSolidInfillAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterOverhangSolidInfillAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterOverhangSolidInfillAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerInsetXPAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterInsetXPAcceleration(RequestCommitSettings request)
        {
            // XP inset acceleration commit, built from the Id like the others in this group.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterInsetXPAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerSolidInfillAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterSolidInfillAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterSolidInfillAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerTopMostSolidInfillAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterTopMostSolidInfillAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterTopMostSolidInfillAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerTopIntermediateSolidInfillAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterTopIntermediateSolidInfillAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterTopIntermediateSolidInfillAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerBottomSolidInfillAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterBottomSolidInfillAcceleration(RequestCommitSettings request)
        {
            // Bottom solid infill acceleration commit. Its request type is
            // RequestCommitPrinterBottomSolidInfillAcceleration.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterBottomSolidInfillAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerCellularInfillAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterCellularInfillAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterCellularInfillAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerInsetXFAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterInsetXFAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterInsetXFAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerFiberInfillAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterFiberInfillAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterFiberInfillAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerWipeTowerAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterWipeTowerAcceleration(RequestCommitSettings request)
        {
            // Wipe tower acceleration commit, an Id-only request of its own type.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterWipeTowerAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerFiberPreparationAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterFiberPreparationAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterFiberPreparationAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerSkirtAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterSkirtAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterSkirtAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerBrimAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterBrimAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterBrimAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerSupportIslandAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterSupportIslandAcceleration(RequestCommitSettings request)
        {
            // Support island and support island interface accelerations are committed by two
            // different actions with different request types.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterSupportIslandAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerSupportIslandInterfaceAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterSupportIslandInterfaceAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterSupportIslandInterfaceAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerRegularAcceleration
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterRegularAcceleration(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterRegularAcceleration(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerUseJerks
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterUseJerks(RequestCommitSettings request)
        {
            // UseJerks commit. The inset-0 and regular jerk commits follow as separate actions.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterUseJerks(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerInset0Jerk
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterInset0Jerk(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterInset0Jerk(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerRegularJerk
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterRegularJerk(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterRegularJerk(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerKinematicsType
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterKinematicsType(RequestCommitSettings request)
        {
            // Kinematics type commit. As with every commit, its outcome is only in the
            // BaseResponse body under a 200 status.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterKinematicsType(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerBlocksBufferSize
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterBlocksBufferSize(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterBlocksBufferSize(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultAccelerationRetract
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultAccelerationRetract(RequestCommitSettings request)
        {
            // Default acceleration commits follow the update split: retract, then X, Y, Z and E,
            // as five separate Id-only calls.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultAccelerationRetract(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultAccelerationX
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultAccelerationX(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultAccelerationX(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultAccelerationY
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultAccelerationY(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultAccelerationY(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultAccelerationZ
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultAccelerationZ(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultAccelerationZ(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultAccelerationE
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultAccelerationE(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultAccelerationE(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultJerkX
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultJerkX(RequestCommitSettings request)
        {
            // Default jerk commits likewise take four calls, one each for X, Y, Z and E.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultJerkX(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultJerkY
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultJerkY(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultJerkY(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultJerkZ
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultJerkZ(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultJerkZ(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDefaultJerkE
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDefaultJerkE(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDefaultJerkE(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerPostprocessorType
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterPostprocessorType(RequestCommitSettings request)
        {
            // Postprocessor type commit, built from the Id alone.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterPostprocessorType(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerUseRelativeExtrusionDistances
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterUseRelativeExtrusionDistances(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterUseRelativeExtrusionDistances(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerStartGCode
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterStartGCode(RequestCommitSettings request)
        {
            // Start and end G-code are committed separately, each with its own request type and
            // the same Id.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterStartGCode(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerEndGCode
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterEndGCode(RequestCommitSettings request)
        {
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterEndGCode(request.Id));
            return Ok(response);
        }
        
        /// <summary>
        /// 提交printerDescription
        /// </summary>
        /// <param name="request">请求体</param>
        public async Task<IActionResult> CommitPrinterDescription(RequestCommitSettings request)
        {
            // Description commit, the last action. All commit actions above share the
            // RequestCommitSettings body model and read only its Id, so a change to how that model
            // carries the Id affects all of them at once.
            BaseResponse response = await _mediator.Send(new RequestCommitPrinterDescription(request.Id));
            return Ok(response);
        }
        
        #endregion
    }
}
