/*
 * Exposes document records over HTTP and pairs each record with files kept under the "/documents/"
 * folder, keyed by the record's id. Reads fetch DTOs from IDocumentService, map them to DocumentVM
 * with AutoMapper, then fill FileNames from IFileService. Writes map the incoming form model to a
 * DTO, persist it through the service, and only then save the uploaded files. Admins and employees
 * may read and create, while update and delete are for admins only.
 */
using AutoMapper;
using BLL.DTO.Documents;
using BLL.Interfaces;
using DAL.Entities.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Web.Helpers;
using Web.Interfaces;
using Web.Models.API.Documents;

namespace Web.Controllers.API
{
    /// <summary>
    /// The route template "api/[controller]" combines with each action's template, so actions are
    /// reached as, for example, api/Document/GetAll and api/Document/GetById?id=5.
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    public class DocumentController : ControllerBase
    {
        private readonly IDocumentService _documentService;
        private readonly IFileService _fileService;
        private readonly IMapper _mapper;

        private readonly ErrorHelper _errorHelper = new ErrorHelper();

        public DocumentController(IDocumentService documentService, IMapper mapper, IFileService fileService)
        {
           _documentService = documentService;
            _fileService = fileService;
            _mapper = mapper;
        }

        /// <summary>
        /// The role string evaluates to "Admin, Employee". ASP.NET Core splits it on commas, so a
        /// user in either role passes.
        /// </summary>
        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee))]
        [HttpGet("GetAll")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(IEnumerable<DocumentVM>), 200)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> GetAll()
        {
            var allDocumentDTOs = await _documentService.GetAll();
            var allDocumentVMs = _mapper.Map<IEnumerable<DocumentDTO>, IEnumerable<DocumentVM>>(allDocumentDTOs);

            // The ToList copy holds the same view-model instances that AutoMapper produced, so
            // setting FileNames here changes the objects that are returned.
            allDocumentVMs.ToList().ForEach(x =>
                x.FileNames = _fileService.GetFileNames(x.Id, "/documents/"));

            return Ok(allDocumentVMs);
        }

        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee))]
        [HttpGet("GetById")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(DocumentVM), 200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> GetByID(int id)
        {
            var documentDTO = await _documentService.GetById(id);
            var documentVM = _mapper.Map<DocumentVM>(documentDTO);
            // File names are looked up by the mapped Id, the same key that Create and Update use
            // when saving files.
            documentVM.FileNames = _fileService.GetFileNames(documentVM.Id, "/documents/");

            return Ok(documentVM);
        }

        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee))]
        [HttpPost("Create")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Create([FromForm] DocumentCreateVM item)
        {
            // With [ApiController], an invalid model normally gets an automatic 400 before the
            // action runs. This branch returns the WrongData body when that automatic response is
            // switched off.
            if (!ModelState.IsValid)
            {
                return BadRequest(_errorHelper.WrongData);
            }
            
            var newDocumentDTO = _mapper.Map<DocumentCreateVM, DocumentCreateDTO>(item);
            // The record is created first because its new id keys the folder the uploads go into.
            // If saving files then throws, the record is already stored.
            var newId = await _documentService.Create(newDocumentDTO);
            
            await _fileService.SaveFilesAsync(item.Files, "/documents/", newId);

            return Ok();
        }

        [Authorize(Roles = nameof(Role.Admin))]
        [HttpPut("Update")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Update([FromForm] DocumentUpdateVM item)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(_errorHelper.WrongData);
            }

            var updatedItemDTO = _mapper.Map<DocumentUpdateDTO>(item);
            await _documentService.Update(updatedItemDTO);

            // Uploaded files are saved under the id taken from the client's update model, and only
            // after the service update has completed without throwing.
            await _fileService.SaveFilesAsync(item.Files, "/documents/", updatedItemDTO.Id);

            return Ok();
        }

        [Authorize(Roles = nameof(Role.Admin))]
        [HttpDelete("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Delete(int id)
        {
            await _documentService.Delete(id);
            return Ok();
        }
    }
}
