/*
 * Exposes equipment records belonging to flats over HTTP and pairs each record with files kept
 * under the "/equipments/" folder, keyed by the record's id. Reads fetch DTOs from
 * IEquipmentService, map them to EquipmentVM, then fill FileNames from IFileService. Create and
 * update map the incoming form model to a DTO, persist it, and then save any uploaded files.
 * Admins, employees and landlords may use the other actions, and the single-item read is open to
 * any signed-in user.
 */
using AutoMapper;
using BLL.DTO.Equipment;
using BLL.Interfaces;
using DAL.Entities.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Web.Helpers;
using Web.Interfaces;
using Web.Models.API.Equipments;

namespace Web.Controllers.API
{
    [ApiController]
    [Route("api/[controller]")]
    public class EquipmentController : ControllerBase
    {
        private readonly IEquipmentService _equipmentService;
        private readonly IMapper _mapper;
        private readonly IFileService _fileService;

        private readonly ErrorHelper _errorHelper = new ErrorHelper();

        public EquipmentController(IEquipmentService equipmentService, IMapper mapper, IFileService fileService)
        {
            _equipmentService = equipmentService;
            _fileService = fileService;
            _mapper = mapper;
        }

        /// <summary>
        /// The role string evaluates to "Admin, Employee, Landlord", and a user in any one of these
        /// roles is let through.
        /// </summary>
        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee) + ", " + nameof(Role.Landlord))]
        [HttpGet("GetAllByFlatId")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(IEnumerable<EquipmentVM>), 200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> GetAllByFlatId(int flatId)
        {
            // Only equipment for the given flat is fetched, as in
            // api/Equipment/GetAllByFlatId?flatId=7.
            var allEquipmentDTOs = await _equipmentService.GetAllByFlatId(flatId);
            var allEquipmentVMs = _mapper.Map<IEnumerable<EquipmentVM>>(allEquipmentDTOs);

            // FileNames is filled with one file-service lookup per piece of equipment, on the same
            // instances that are returned.
            allEquipmentVMs.ToList().ForEach(x =>
                x.FileNames = _fileService.GetFileNames(x.Id, "/equipments/"));

            return Ok(allEquipmentVMs);
        }

        /// <summary>
        /// [Authorize] with no roles admits any authenticated user, a wider set than the role lists
        /// on the other actions.
        /// </summary>
        [Authorize]
        [HttpGet("GetById")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(EquipmentVM), 200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> GetById(int id)
        {
            var equipmentDTO = await _equipmentService.GetById(id);
            var equipmentVM = _mapper.Map<EquipmentVM>(equipmentDTO);
            equipmentVM.FileNames = _fileService.GetFileNames(equipmentVM.Id, "/equipments/");

            return Ok(equipmentVM);
        }

        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee) + ", " + nameof(Role.Landlord))]
        [HttpPost("Create")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Create([FromForm] EquipmentCreateVM item)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(_errorHelper.WrongData);
            }
            
            var newEquipmentDTO = _mapper.Map<EquipmentCreateDTO>(item); 
            
            // Create runs before the file save because the new id it returns becomes the folder
            // key for the uploads. A failure while saving files leaves the new record stored.
            var newId = await _equipmentService.Create(newEquipmentDTO);

            await _fileService.SaveFilesAsync(item.Files, "/equipments/", newId);

            return Ok();
        }

        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee) + ", " + nameof(Role.Landlord))]
        [HttpDelete("Delete")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Delete(int id)
        {
            // Only the binding of id feeds model state here. This branch returns WrongData for an
            // id that could not be parsed when the automatic 400 response is off.
            if (!ModelState.IsValid)
            {
                return BadRequest(_errorHelper.WrongData);
            }

            await _equipmentService.Delete(id);

            return Ok();
        }

        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee) + ", " + nameof(Role.Landlord))]
        [HttpPut("Update")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Update([FromForm] EquipmentUpdateVM item)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(_errorHelper.WrongData);
            }

            var updatedItem = _mapper.Map<EquipmentUpdateDTO>(item);

            await _equipmentService.Update(updatedItem);

            // The files go under the id from the client's update model, the same key GetById uses
            // when listing file names.
            await _fileService.SaveFilesAsync(item.Files, "/equipments/", updatedItem.Id);

            return Ok();

        }
    }
}
