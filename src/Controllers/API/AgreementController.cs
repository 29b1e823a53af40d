/*
 * HTTP API for agreements. Reads map service DTOs to AgreementVM and fill FileNames from the
 * "/agreements/" file folder, keyed by agreement id. Writes take form data, map it to DTOs and
 * call the agreement service; create and update then store the uploaded files under the same
 * folder and id. Any signed-in user may read, while create, delete and update require the Admin or
 * Employee role.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using BLL.DTO.Agreements;
using Microsoft.AspNetCore.Authorization;
using BLL.Interfaces;
using BLL.Interfaces.Validation;
using Web.Helpers;
using Web.Interfaces;
using Web.Models.API.Agreements;

namespace Web.Controllers.API
{
    [ApiController]
    [Route("api/[controller]")]
    public class AgreementController : ControllerBase
    {
        private readonly IAgreementService _agreementService;
        private readonly IValidationAgreementService _validation;
        private readonly IFileService _fileService;
        private readonly IMapper _mapper;
        /// <summary>
        /// Each controller instance builds its own ErrorHelper; here it only supplies the WrongData
        /// model for 400 responses.
        /// </summary>
        private readonly ErrorHelper _errorHelper = new ErrorHelper();
        public AgreementController(IAgreementService agreementService, IMapper mapper, IFileService fileService, IValidationAgreementService validation)
        {
            _agreementService = agreementService;
            _validation = validation;
            _fileService = fileService;
            _mapper = mapper;
        }

        /// <summary>
        /// Gets all agreements by flat id
        /// </summary>

        [Authorize]
        [HttpGet]
        [Route("GetAllByFlatId")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(IEnumerable<AgreementVM>), 200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> GetAllByFlatId(int flatId)
        {
            var allAgreementDTOs = await _agreementService.GetAllByFlatId(flatId);
            var allAgreementVMs = _mapper.Map<IEnumerable<AgreementVM>>(allAgreementDTOs);
            // ToList holds the same view model objects as the mapped sequence, so setting
            // FileNames here changes the objects that Ok serializes.
            allAgreementVMs.ToList().ForEach(x => x.FileNames = _fileService.GetFileNames(x.Id, "/agreements/"));
            return Ok(allAgreementVMs);
        }

        /// <summary>
        /// Gets agreement by id
        /// </summary>

        [Authorize]
        [HttpGet]
        [Route("GetById")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(AgreementVM), 200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> GetById(int flatId)
        {
            // The value bound from the query parameter named flatId is what the service looks up
            // as the agreement to return.
            var agreementDTO = await _agreementService.GetById(flatId);
            var agreementVM = _mapper.Map<AgreementVM>(agreementDTO);
            // File names are found by the mapped Id, so they belong to the agreement that was
            // loaded, whatever id the caller sent.
            agreementVM.FileNames = _fileService.GetFileNames(agreementVM.Id, "/agreements/");
            return Ok(agreementVM);
        }

        /// <summary>
        /// Creates new agreement
        /// </summary>
        [Authorize(Roles = "Admin, Employee")]
        [HttpPost]
        [Route("Create")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Create([FromForm] AgreementCreateVM item)
        {
            // The model state fails when a Required field (Title, Type, FlatId) is missing or a
            // field cannot be bound.
            if (!ModelState.IsValid) { return BadRequest(_errorHelper.WrongData); }
            var newAgreementDTO = _mapper.Map<AgreementCreateDTO>(item);
            // Validation runs on the mapped DTO, so it checks the start and end dates and type
            // after the view model's values have been converted.
            var isValid = await _validation.ValidateAgreement(newAgreementDTO.StartDate, newAgreementDTO.EndDate, newAgreementDTO.Type);
            // A create request needs at least one file. A null list, an empty list or a failed
            // validation all give the same WrongData response.
            if (item.Files == null || !item.Files.Any() || !isValid) return BadRequest(_errorHelper.WrongData);
            // The record is created before the files are saved because the new id names the folder
            // key that SaveFilesAsync stores them under.
            var newId = await _agreementService.Create(newAgreementDTO);
            await _fileService.SaveFilesAsync(item.Files, "/agreements/", newId);
            return Ok();
        }

        /// <summary>
        /// Deletes agreement by id
        /// </summary>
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
            // With a single int parameter, this fails only when id cannot be bound from the
            // request.
            if (!ModelState.IsValid) { return BadRequest(_errorHelper.WrongData); }

            await _agreementService.Delete(id);
            return Ok();
        }

        /// <summary>
        /// Updates agreement by id
        /// </summary>
        [Authorize(Roles = "Admin, Employee")]
        [HttpPut]
        [Route("Update")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Update([FromForm] AgreementUpdateVM item)
        {
            if (!ModelState.IsValid) { return BadRequest(_errorHelper.WrongData); }
            var updatedItem = _mapper.Map<AgreementUpdateDTO>(item);
            await _agreementService.Update(updatedItem);
            // Files are passed exactly as received, which may be null or empty, and are stored
            // under the id of the updated agreement.
            await _fileService.SaveFilesAsync(item.Files, "/agreements/", item.Id);
            return Ok();
        }
    }
}
