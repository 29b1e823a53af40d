/*
 * Exposes employee records over HTTP as a thin layer over IEmployeeService. Incoming view models
 * are mapped to DTOs with AutoMapper before each write, and DTOs returned by the service are
 * mapped to EmployeeVM for reads. No files are stored for employees. Admins and employees may
 * read, while creating, updating, blocking and deleting are limited to admins.
 */
using AutoMapper;
using BLL.DTO.Employees;
using BLL.Interfaces;
using DAL.Entities.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Web.Helpers;
using Web.Models.API.Employees;

namespace Web.Controllers.API
{
    [ApiController]
    [Route("api/[controller]")]
    public class EmployeeController : ControllerBase
    {
        private readonly IEmployeeService _employeeService;
        private readonly IMapper _mapper;

        private readonly ErrorHelper _errorHelper = new ErrorHelper();

        public EmployeeController(IEmployeeService employeeService, IMapper mapper)
        {
            _employeeService = employeeService;
            _mapper = mapper;
        }

        /// <summary>
        /// The role string is "Admin, Employee", so a user in either role may list employees.
        /// </summary>
        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee))]
        [HttpGet("GetAll")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(IEnumerable<EmployeeVM>), 200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> GetAll()
        {
            var allEmployeeDTOs = await _employeeService.GetAll();
            // The single-type-argument Map overload takes the source type from the runtime object
            // that the service returned.
            var allEmployeeVMs = _mapper.Map<IEnumerable<EmployeeVM>>(allEmployeeDTOs);

            return Ok(allEmployeeVMs);
        }

        [Authorize(Roles = nameof(Role.Admin) + ", " + nameof(Role.Employee))]
        [HttpGet("GetById")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(EmployeeVM), 200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> GetByID(int id)
        {
            var employeeDTO = await _employeeService.GetById(id);
            var employeeVM = _mapper.Map<EmployeeVM>(employeeDTO);

            return Ok(employeeVM);
        }

        [Authorize(Roles = nameof(Role.Admin))]
        [HttpPost("Create")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Create(EmployeeCreateVM item)
        {
            // Without [FromForm], [ApiController] binds this complex parameter from the request
            // body, so create requests send JSON rather than a multipart form. When automatic 400
            // responses are switched off, an invalid model returns WrongData here.
            if (!ModelState.IsValid)
            {
                return BadRequest(_errorHelper.WrongData);
            }
           
            var newEmployee = _mapper.Map<EmployeeCreateDTO>(item);
            await _employeeService.Create(newEmployee);

            return Ok();
        }

        [Authorize(Roles = nameof(Role.Admin))]
        [HttpPut("Update")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Update(EmployeeUpdateVM item)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(_errorHelper.WrongData);
            }

            // The mapped DTO carries the Id from the request body, and that Id picks which
            // employee the service changes.
            var updatedEmployeeDTO = _mapper.Map<EmployeeUpdateDTO>(item);

            await _employeeService.Update(updatedEmployeeDTO);

            return Ok();
        }

        [Authorize(Roles = nameof(Role.Admin))]
        [HttpPut("Block")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Block(int id, bool blocked)
        {
            // Both id and blocked come from the query string, for example
            // api/Employee/Block?id=3&blocked=true. The bool is passed straight through to the
            // service as given.
            await _employeeService.Block(id, blocked);

            return Ok();
        }

        [Authorize(Roles = nameof(Role.Admin))]
        [HttpDelete("Delete")]
        [Produces("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(typeof(ErrorModel), 400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(typeof(string), 500)]
        public async Task<IActionResult> Delete(int id)
        {
            // Model state here only covers the binding of id. This branch is hit when the id value
            // in the query string cannot be read as an int and automatic 400 responses are off.
            if (!ModelState.IsValid)
            {
                return BadRequest(_errorHelper.WrongData);
            }

            await _employeeService.Delete(id);

            return Ok();
        }
    }
}
