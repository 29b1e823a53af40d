/*
 * Registers AutoMapper maps between business-layer DTOs and web-layer view models, for documents,
 * people, flats, contracts, expenses, invoices, users, export files and transactions. Maps from
 * DTO to view model serve responses and turn DateTime fields into Unix-second numbers through
 * TimeConverter.DateTimeToUnixSeconds. Maps from view model to DTO serve create and update
 * requests and turn those numbers back through TimeConverter.UnixSecondsToDateTime. Members with
 * no ForMember rule are copied by matching names, and every map ends with ForAllMembers AllowNull,
 * so a null source member stays null in the destination.
 */
using AutoMapper;
using BLL.DTO.Agreements;
using BLL.DTO.Documents;
using BLL.DTO.Employees;
using BLL.DTO.ExportFiles;
using BLL.DTO.Expenses;
using BLL.DTO.Invoices;
using BLL.DTO.Equipment;
using BLL.DTO.Flats;
using BLL.DTO.Inspection;
using BLL.DTO.Landlords;
using BLL.DTO.Meter;
using BLL.DTO.RentalContract;
using BLL.DTO.Tenant;
using BLL.DTO.Transactions;
using BLL.DTO.Users;
using Common.Time;
using Web.Models.API.Agreements;
using Web.Models.API.Documents;
using Web.Models.API.Employees;
using Web.Models.API.ExportFiles;
using Web.Models.API.Expenses;
using Web.Models.API.Invoices;
using Web.Models.API.Equipments;
using Web.Models.API.Flats;
using Web.Models.API.Inspection;
using Web.Models.API.Landlords;
using Web.Models.API.Meter;
using Web.Models.API.RentalContracts;
using Web.Models.API.Tenants;
using Web.Models.API.Transactions;
using Web.Models.API.Users;

namespace API.Infrastructure
{
    /// <summary>
    /// AutoMapper finds this Profile subclass and calls its constructor once while it builds its
    /// configuration; the maps are fixed after that and then shared by every mapping call.
    /// </summary>
    public class PLMappingProfile : Profile
    {
        /// <summary>
        /// Each CreateMap registers one direction only, from the first type argument to the second.
        /// Mapping a pair in a direction that has no map here fails at run time, so a new request
        /// or response model needs its own CreateMap line.
        /// </summary>
        public PLMappingProfile()
        {
            /*
             * Если удалить метод AllowNull то мы упадем на том если в одном из свойств этого обьекта нам вернется null
             */
            CreateMap<DocumentDTO, DocumentVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForAllMembers(s => s.AllowNull());

            // Incoming document models carry no time fields that need converting, so only name
            // matching and the null rule apply.
            CreateMap<DocumentCreateVM, DocumentCreateDTO>()
                .ForAllMembers(s => s.AllowNull());

            CreateMap<DocumentUpdateVM, DocumentUpdateDTO>()
                .ForAllMembers(s => s.AllowNull());

            // Employee responses expose both CreateTime and UpdateTime as Unix seconds; the tenant
            // and landlord maps below follow the same pattern.
            CreateMap<EmployeeDTO, EmployeeVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForMember(s => s.UpdateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.UpdateTime)))
                .ForAllMembers(s => s.AllowNull());


            // The destination PasswordHash takes the value of the request's Password exactly as
            // sent; this map does no hashing. The tenant and landlord create maps below do the
            // same.
            CreateMap<EmployeeCreateVM, EmployeeCreateDTO>()
                .ForMember(dest => dest.PasswordHash, opt => opt.MapFrom<string>(s => s.Password))
                .ForAllMembers(s => s.AllowNull());

            // Update models carry no password, so nothing is renamed and every member maps by
            // name.
            CreateMap<EmployeeUpdateVM, EmployeeUpdateDTO>()
                .ForAllMembers(s => s.AllowNull());


            CreateMap<TenantDTO, TenantVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForMember(s => s.UpdateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.UpdateTime)))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<TenantCreateVM, TenantCreateDTO>()
                .ForMember(dest => dest.PasswordHash, opt => opt.MapFrom<string>(s => s.Password))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<TenantUpdateVM, TenantUpdateDTO>()
                .ForAllMembers(s => s.AllowNull());


            CreateMap<LandlordDTO, LandlordVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForMember(s => s.UpdateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.UpdateTime)))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<LandlordCreateVM, LandlordCreateDTO>()
                .ForMember(dest => dest.PasswordHash, opt => opt.MapFrom<string>(s => s.Password))
                .ForAllMembers(s => s.AllowNull());

            // The landlord update map, like the employee and tenant ones, copies members by name
            // only.
            CreateMap<LandlordUpdateVM, LandlordUpdateDTO>()
                .ForAllMembers(s => s.AllowNull());


            // так как у нас формат даты отличается (long - DateTime) мы используем явное преобразование
            CreateMap<FlatDTO, FlatVM>()
                .ForMember(s => s.YearBuilt, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.YearBuilt)))
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForMember(s => s.UpdateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.UpdateTime)))
                .ForAllMembers(s => s.AllowNull());

            // YearBuilt arrives as Unix seconds and is turned into a DateTime for the DTO, which
            // reverses the conversion in the FlatDTO map above. Create and update therefore accept
            // the same number format that the response returns.
            CreateMap<FlatCreateVM, FlatCreateDTO>()
                .ForMember(s => s.YearBuilt, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.YearBuilt)))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<FlatUpdateVM, FlatUpdateDTO>()
                .ForMember(s => s.YearBuilt, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.YearBuilt)))
                .ForAllMembers(s => s.AllowNull());


            // The nested Flat and ActualContract values are converted with whatever maps in this
            // profile match their types, so they get the Unix-second time format only if such maps
            // exist for them.
            CreateMap<FlatContractDTO, FlatContractVM>()
                .ForMember(x => x.Flat, opt => opt.MapFrom(r => r.Flat))
                .ForMember(x => x.ActualContract, opt => opt.MapFrom(r => r.ActualContract))
                .ForAllMembers(s => s.AllowNull());


            // CreateTime, StartDate and EndDate all leave as Unix seconds, so a client can send
            // StartDate and EndDate back unchanged to the update and create maps that follow.
            CreateMap<AgreementDTO, AgreementVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.StartDate)))
                .ForMember(s => s.EndDate, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.EndDate)))
                .ForAllMembers(s => s.AllowNull());

            // Both range bounds are converted to DateTime before they reach the DTO, so the
            // business layer gets DateTime values it can compare.
            CreateMap<AgreementUpdateVM, AgreementUpdateDTO>()
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.StartDate)))
                .ForMember(s => s.EndDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.EndDate)))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<AgreementCreateVM, AgreementCreateDTO>()
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.StartDate)))
                .ForMember(s => s.EndDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.EndDate)))
                .ForAllMembers(s => s.AllowNull());


            // Equipment, inspection and meter responses convert only CreateTime; their incoming
            // models map purely by name.
            CreateMap<EquipmentDTO, EquipmentVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<EquipmentCreateVM, EquipmentCreateDTO>()
                .ForAllMembers(s => s.AllowNull());

            CreateMap<EquipmentUpdateVM, EquipmentUpdateDTO>()
                .ForAllMembers(s => s.AllowNull());


            CreateMap<InspectionDTO, InspectionVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForAllMembers(s => s.AllowNull());

            // Inspections are only created here; this profile has no update map for them.
            CreateMap<InspectionCreateVM, InspectionCreateDTO>()
                .ForAllMembers(s => s.AllowNull());


            CreateMap<MeterDTO, MeterVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<MeterCreateVM, MeterCreateDTO>()
                .ForAllMembers(s => s.AllowNull());

            CreateMap<MeterUpdateVM, MeterUpdateDTO>()
                .ForAllMembers(s => s.AllowNull());

            // The rental contract response converts the same three time fields as the agreement
            // response, in the same format.
            CreateMap<RentalContractDTO, RentalContractVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.StartDate)))
                .ForMember(s => s.EndDate, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.EndDate)))
                .ForAllMembers(s => s.AllowNull());

            // The StartDate is of the DateTime type
            // because when you compare this parameter with the 'Long' type, an error occurs.
            CreateMap<RentalContractUpdateVM, RentalContractUpdateDTO>()
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.StartDate)))
                .ForMember(s => s.EndDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.EndDate)))
                .ForAllMembers(s => s.AllowNull());

            // As in the update map above, StartDate and EndDate arrive as Unix seconds and are
            // turned into DateTime for the DTO.
            CreateMap<RentalContractCreateVM, RentalContractCreateDTO>()
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.StartDate)))
                .ForMember(s => s.EndDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.EndDate)))
                .ForAllMembers(s => s.AllowNull());


            // Expense responses convert CreateTime, UpdateTime and StartDate; the incoming maps
            // convert only StartDate, since clients do not send the other two.
            CreateMap<ExpensesDTO, ExpensesVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForMember(s => s.UpdateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.UpdateTime)))
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.StartDate)))
                .ForAllMembers(s => s.AllowNull());

            // The StartDate is of the DateTime type
            // because when you compare this parameter with the 'Long' type, an error occurs.
            CreateMap<ExpensesCreateVM, ExpensesCreateDTO>()
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.StartDate)))
                .ForAllMembers(s => s.AllowNull());

            // The update path converts StartDate the same way the create path does, so both accept
            // the format the response returns.
            CreateMap<ExpensesUpdateVM, ExpensesUpdateDTO>()
                .ForMember(s => s.StartDate, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.StartDate)))
                .ForAllMembers(s => s.AllowNull());


            // Invoices use EndTime rather than StartDate or EndDate; it is converted here for
            // output and reversed in the two incoming maps below.
            CreateMap<InvoiceDTO, InvoiceVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForMember(s => s.EndTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.EndTime)))
                .ForAllMembers(s => s.AllowNull());

            // EndTime is converted from Unix seconds to DateTime; the invoice update map repeats
            // this rule.
            CreateMap<InvoiceCreateVM, InvoiceCreateDTO>()
                .ForMember(s => s.EndTime, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.EndTime)))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<InvoiceUpdateVM, InvoiceUpdateDTO>()
                .ForMember(s => s.EndTime, opt => opt.MapFrom(r => TimeConverter.UnixSecondsToDateTime(r.EndTime)))
                .ForAllMembers(s => s.AllowNull());


            // User responses have no time rules, so every member maps by name.
            CreateMap<UserDTO, UserVM>()
                .ForAllMembers(s => s.AllowNull());

            // The DTO's Password is taken from the request's newPassword member; any other
            // password members on the request reach the DTO only through matching names.
            CreateMap<UserUpdateVM, UserUpdateDTO>()
                .ForMember(s => s.Password, opt => opt.MapFrom(r => r.newPassword))
                .ForAllMembers(s => s.AllowNull());


            // The plain and full export-file responses each convert only CreateTime; this profile
            // has no incoming map for export files.
            CreateMap<ExportFilesDTO, ExportFilesVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForAllMembers(s => s.AllowNull());

            CreateMap<ExportFilesFullDTO, ExportFilesFullVM>()
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForAllMembers(s => s.AllowNull());


            // Transaction responses convert PaymentTime, UpdateTime and CreateTime to Unix
            // seconds.
            CreateMap<TransactionDTO, TransactionVM>()
                .ForMember(s => s.PaymentTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.PaymentTime)))
                .ForMember(s => s.UpdateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.UpdateTime)))
                .ForMember(s => s.CreateTime, opt => opt.MapFrom(r => TimeConverter.DateTimeToUnixSeconds(r.CreateTime)))
                .ForAllMembers(s => s.AllowNull());

            // The transaction update map has no time rules, so it maps every member by name; its
            // time members, if any, pass through with their types unchanged.
            CreateMap<TransactionUpdateVM, TransactionUpdateDTO>()
                .ForAllMembers(s => s.AllowNull());

        }
    }
}
