/*
 * Exposes flat and expense endpoints under api/Flat. Each action turns a request into one service
 * call and uses AutoMapper to map between view models and DTOs. Reads return mapped view models,
 * and expense reads also attach the names of files stored for each expense in the
 * "/costs-of-agreements/" folder. Write actions first check model state, then map the input to a
 * DTO and call the flat or expenses service. Cost creation and update save uploaded files after
 * the service call, since the files are keyed by the expense id. A cost update can also email the
 * tenant about a changed payment.
 */
using AutoMapper;
using BLL.DTO.Expenses;
using BLL.DTO.Flats;
using BLL.Interfaces;
using DAL.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;
using Quartz;
using Web.Helpers;
using Web.Interfaces;
using Web.Models.API.Expenses;
using Web.Models.API.Flats;

namespace Web.Controllers.API;

[ApiController]
[Route("api/[controller]")]
public class FlatController : ControllerBase
{
    private readonly IFlatService _flatService;
    private readonly IMapper _mapper;
    /// <summary>
    /// Both helpers are created with new for each controller instance rather than injected.
    /// _errorHelper supplies the WrongData body returned by every 400 in this controller, and
    /// _userHelper builds the email text in CostsUpdate.
    /// </summary>
    private readonly ErrorHelper _errorHelper = new ErrorHelper();
    private readonly UserHelper _userHelper = new UserHelper();
    private readonly IExpensesService _expensesService;
    private readonly IFileService _fileService;
    private readonly IEmailService _emailService;
    private readonly ISheduleService _sheduleService;
    private readonly IScheduler _scheduler;

    public FlatController(IFlatService flatService, IMapper mapper, IExpensesService expensesService, IFileService fileService, IEmailService emailService,
        ISheduleService sheduleService,IScheduler scheduler)
    {
        _flatService = flatService;
        _mapper = mapper;
        _expensesService = expensesService;
        _fileService = fileService;
        _emailService = emailService;
        _sheduleService = sheduleService;   
        _scheduler = scheduler;
    }

    //GET api/Flat/GetAll
    [Authorize]
    [HttpGet]
    [Route("GetAll")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(IEnumerable<FlatVM>), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetAll()
    {
        // The role-free Authorize applies no ownership filter here, so any authenticated user
        // receives the full list of flats whatever their role.
        var allFlatDTOs = await _flatService.GetAll();
        var allFlatVMs = _mapper.Map<IEnumerable<FlatVM>>(allFlatDTOs);
        return Ok(allFlatVMs);
    }

    //GET api/Flat/GetAllByLandlordId
    /// <summary>
    /// Gets all flats of a certain landlord by id
    /// </summary>
    /// <param name="landlordId">Id of a landlord</param>
    [Authorize]
    [HttpGet]
    [Route("GetAllByLandlordId")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(IEnumerable<FlatVM>), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetAllByLandlordId(int landlordId)
    {
        // Same mapping as GetAll; only the service query differs, filtering by the landlord id
        // taken from the query string.
        var allFlatDTOs = await _flatService.GetAllByLandlordId(landlordId);
        var allFlatVMs = _mapper.Map<IEnumerable<FlatVM>>(allFlatDTOs);
        return Ok(allFlatVMs);
    }

    //GET api/Flat/GetAllWithActualContractByLandlordId
    /// <summary>
    /// Gets all flats where the contract is present of a certain landlord by id
    /// </summary>
    /// <param name="landlordId">Id of a landlord</param>
    [Authorize]
    [HttpGet]
    [Route("GetAllWithActualContractByLandlordId")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(IEnumerable<FlatContractVM>), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetAllWithActualContractByLandlordId(int landlordId)
    {
        // Uses the contract-aware service query and maps to FlatContractVM instead of FlatVM, the
        // same response shape as GetAllWithActualContract but limited to one landlord.
        var allFlatDTOs = await _flatService.GetAllWithContractByLandlordId(landlordId);
        var allFlatVMs = _mapper.Map<IEnumerable<FlatContractVM>>(allFlatDTOs);
        return Ok(allFlatVMs);
    }

    //GET api/Flat/GetAllEmployeeId
    /// <summary>
    /// Gets all flats of a certain employee by id
    /// </summary>
    /// <param name="employeeId">Id of a employee</param>
    [Authorize]
    [HttpGet]
    [Route("GetAllEmployeeId")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(IEnumerable<FlatVM>), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetAllEmployeeId(int employeeId)
    {
        // The route is GetAllEmployeeId, without "By", so clients must call that exact path.
        var allFlatDTOs = await _flatService.GetAllByEmployeeId(employeeId);
        var allFlatVMs = _mapper.Map<IEnumerable<FlatVM>>(allFlatDTOs);
        return Ok(allFlatVMs);
    }

    //GET api/Flat/GetAllByTenantId
    /// <summary>
    /// Gets all flats of a certain tenant by id
    /// </summary>
    /// <param name="tenantId">Id of a tenant</param>
    [Authorize]
    [HttpGet]
    [Route("GetAllByTenantId")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(IEnumerable<FlatVM>), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetAllByTenantId(int tenantId)
    {
        var allFlatDTOs = await _flatService.GetAllByTenantId(tenantId);
        var allFlatVMs = _mapper.Map<IEnumerable<FlatVM>>(allFlatDTOs);
        return Ok(allFlatVMs);
    }

    //GET api/Flat/GetAllWithActualContract
    /// <summary>
    /// Gets all flats where the contract is present
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("GetAllWithActualContract")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(IEnumerable<FlatContractVM>), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetAllWithActualContract()
    {
        // Unlike the landlord variant, this returns contract-bearing flats for every landlord to
        // any authenticated user.
        var allFlatDTOs = await _flatService.GetAllWithContract();
        var allFlatVMs = _mapper.Map<IEnumerable<FlatContractVM>>(allFlatDTOs);
        return Ok(allFlatVMs);
    }

    //GET api/Flat/GetById
    [Authorize]
    [HttpGet]
    [Route("GetById")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(FlatVM), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetById(int id)
    {
        var flatDTO = await _flatService.GetById(id);
        var flatVM = _mapper.Map<FlatVM>(flatDTO);
        // Fills FileNames for each expense of the flat by looking up files under the expense id in
        // the "/costs-of-agreements/" folder, the same folder and key that CostsCreate and
        // CostsUpdate save to.
        flatVM.Expenses.ToList().ForEach(x => x.FileNames = _fileService.GetFileNames(x.Id, "/costs-of-agreements/"));
        return Ok(flatVM);
    }

    //POST api/Flat/Create
    [Authorize(Roles = "Admin, Employee")]
    [HttpPost]
    [Route("Create")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> Create(FlatCreateVM item)
    {
        // Invalid input returns 400 with the shared WrongData error before anything is mapped or
        // stored. Every write action in this controller starts with the same check.
        if (!ModelState.IsValid)
        {
            return BadRequest(_errorHelper.WrongData);
        }
        // The create view model is mapped to FlatCreateDTO so the service layer never sees web
        // types. The response is an empty 200 with no id of the new flat.
        var newFlatDTO = _mapper.Map<FlatCreateDTO>(item);
        await _flatService.Create(newFlatDTO);
        return Ok();
    }

    //DELETE api/Flat/Delete
    [Authorize(Roles = "Admin, Employee")]
    [HttpDelete]
    [Route("Delete")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> Delete(int id)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(_errorHelper.WrongData);
        }
        // Removal is delegated entirely to the flat service; the controller itself deletes no
        // files or expenses.
        await _flatService.Delete(id);
        return Ok();
    }

    //PUT api/Flat/Update
    [Authorize(Roles = "Admin, Employee")]
    [HttpPut]
    [Route("Update")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> Update(FlatUpdateVM item)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(_errorHelper.WrongData);
        }
        // The whole update DTO is passed to the service, which decides which fields change.
        var updatedItem = _mapper.Map<FlatUpdateDTO>(item);
        await _flatService.Update(updatedItem);
        return Ok();
    }

    //Expenses

    //GET api/Flat/GetCostsById
    [Authorize(Roles = "Admin, Employee, Landlord, Tenant")]
    [HttpGet]
    [Route("GetCostsById")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(ExpensesVM), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetCostsById(int id)
    {
        // This is the only expense read restricted to named roles; GetAllCostsByFlatId below
        // accepts any authenticated user.
        var expensesDTO = await _expensesService.GetById(id);
        var expensesVM = _mapper.Map<ExpensesVM>(expensesDTO);
        // Attaches the stored file names using the mapped expense id. The list version below
        // returns expenses without file names.
        expensesVM.FileNames = _fileService.GetFileNames(expensesVM.Id, "/costs-of-agreements/");
        return Ok(expensesVM);
    }

    //GET api/Flat/GetAllCostsByFlatId
    [Authorize]
    [HttpGet]
    [Route("GetAllCostsByFlatId")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(IEnumerable<ExpensesVM>), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> GetAllCostsByFlatId(int flatId)
    {
        var allExpensesDTOs = await _expensesService.GetAllByFlatId(flatId);
        var allExpensesVMs = _mapper.Map<IEnumerable<ExpensesVM>>(allExpensesDTOs);
        return Ok(allExpensesVMs);
    }

    //POST api/Flat/CostsCreate
    [Authorize(Roles = "Admin, Employee")]
    [HttpPost]
    [Route("CostsCreate")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> CostsCreate([FromForm] ExpensesCreateVM item)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(_errorHelper.WrongData);
        }

        // Bound from form data so the uploaded Files travel in the same request as the expense
        // fields.
        var newExpensesDTO = _mapper.Map<ExpensesCreateDTO>(item);
        // The service must run first, because the saved files are keyed by the expensesId it
        // returns for the new record.
        var notifyData = await _expensesService.Create(newExpensesDTO);

		// Files are stored under the new expense id in "/costs-of-agreements/", where GetById and
		// GetCostsById later look them up.
		await _fileService.SaveFilesAsync(item.Files, "/costs-of-agreements/", notifyData.expensesId);

        return Ok();
    }

    //DELETE api/Flat/CostsDelete
    [Authorize(Roles = "Admin, Employee")]
    [HttpDelete]
    [Route("CostsDelete")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> CostsDelete(int id)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(_errorHelper.WrongData);
        }
        await _expensesService.Delete(id);
        return Ok();
    }

    //PUT api/Flat/CostsUpdate
    [Authorize(Roles = "Admin, Employee")]
    [HttpPut]
    [Route("CostsUpdate")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> CostsUpdate([FromForm] ExpensesUpdateVM item)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(_errorHelper.WrongData);
        }
        var updatedItem = _mapper.Map<ExpensesUpdateDTO>(item);
        // Update returns the expense's previous sum, which the notification below compares against
        // the new value.
        var oldSum = await _expensesService.Update(updatedItem);
        // Files are saved under the id from the mapped DTO, so an update adds to the files already
        // stored for that expense.
        await _fileService.SaveFilesAsync(item.Files, "/costs-of-agreements/", updatedItem.Id);

        // The email goes out only when all three hold: the status is Paid, the sum actually
        // changed, and IsSend is true. For example, oldSum 1200 with Value 1500, Paid and IsSend
        // true sends it. Value 1200 or any other status skips it.
        if(item.Status == ExpensesStatus.Paid && oldSum != item.Value && item.IsSend == true)
        {
            // The old sum is passed so the service can work out the tenant's previous and new
            // monthly payment together with the expense list used in the message.
            var emailData = await _expensesService.GetTenantMonthlyPayment(item.Id, (decimal)oldSum);
            var message = _userHelper.GetTextUpdatePrice(updatedItem.StartDate, emailData.OldPayment, emailData.NewPayment, emailData.Expenses.ToList());
            await _emailService.SendEmailAsync(emailData.EmailTenant, "HMGT: Powiadomienie o zmianie kosztów", message);
        }

        return Ok();
    }
}
