/*
 * Registers the AutoMapper maps between DAL entities and BLL DTOs. Entity-to-DTO maps serve reads,
 * and DTO-to-entity maps let services build new entities or copy edits onto tracked ones. One User
 * entity feeds four read DTOs: plain user, employee, landlord and tenant.
 */
using AutoMapper;
using BLL.DTO.Agreements;
using BLL.DTO.Documents;
using BLL.DTO.Employees;
using BLL.DTO.Equipment;
using BLL.DTO.Expenses;
using BLL.DTO.Flats;
using BLL.DTO.Landlords;
using BLL.DTO.RentalContract;
using BLL.DTO.Tenant;
using BLL.DTO.Users;
using DAL.Entities;

namespace BLL.Infrastructure
{
    public class BLLMappingProfile : Profile
    {
        public BLLMappingProfile()
        {
            CreateMap<User, UserDTO>();
            CreateMap<User, EmployeeDTO>();
            CreateMap<User, LandlordDTO>();
            CreateMap<User, TenantDTO>();
            // Copies the received PasswordHash onto User as it is; EmployeeService.Create then
            // overwrites it with the salted hash.
            CreateMap<EmployeeCreateDTO, User>();
            // The fields an update leaves empty keep their values
            CreateMap<EmployeeUpdateDTO, User>()
                .ForAllMembers(s => s.Condition((src, dest, member) => member != null));

            // FlatDTO inherits FlatCreateDTO, so this map also fills every creation field; its
            // Expenses list goes through the Expenses map below.
            CreateMap<Flat, FlatDTO>();
            CreateMap<FlatCreateDTO, Flat>();
            // Update maps without a condition copy every matching member, nulls included, so a
            // null Description clears the stored one, unlike the employee update map above.
            CreateMap<FlatUpdateDTO, Flat>();
            CreateMap<RentalContract, RentalContractDTO>();

            CreateMap<Expenses, ExpensesDTO>();
            CreateMap<ExpensesCreateDTO, Expenses>();
            CreateMap<ExpensesUpdateDTO, Expenses>();

            CreateMap<Agreement, AgreementDTO>();
            CreateMap<AgreementCreateDTO, Agreement>();
            CreateMap<AgreementUpdateDTO, Agreement>();

            CreateMap<Document, DocumentDTO>();
            CreateMap<DocumentCreateDTO, Document>();
            CreateMap<DocumentUpdateDTO, Document>();

            CreateMap<Equipment, EquipmentDTO>();
            CreateMap<EquipmentCreateDTO, Equipment>();
            CreateMap<EquipmentUpdateDTO, Equipment>();
        }
    }
}
