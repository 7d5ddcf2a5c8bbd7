/*
 * Groups numeric codes as enums nested in one class. Every member has an explicit value, so
 * reordering or inserting members leaves existing numbers unchanged. No value repeats across the
 * enums shown here.
 */
namespace EOffice.Common
{
    public class Enums
    {
        public enum AccountsPermissions { ModifyUserDep = 104, ModifyUserPwd = 105 }
        public enum AddressList { AllowRelease = 300, AllowManage = 301 }

        /// <summary>
        /// DisplayDep appears in several enums with a different value in each, so the enum type,
        /// not the member name, decides the code.
        /// </summary>
        public enum ArchivesSearch { DisplayDep = 260 }

        public enum Display { DisplayDep = 210 }
        public enum DisplayUnits { SetStytle = 221, SetStytleDel = 222, SetStytleModify = 223, SetStytleShare = 224 }

        public enum Document { AllowAlertByMobilePhone = 820 }
        public enum DocumentFlow { AllowJiaoDui = 801, AllowHeGao = 802, AllowShenHe = 803, AllowQianFa = 804 }

        public enum IsManage { isManage = 716283 }

        public enum MailToOthers { DisplayDep = 280, DisplaySendAll = 281, AllowAlertByMobilePhone = 282 }

        public enum NetHd { isDel = 601, isUpload = 602, isCreatFolder = 603, isRename = 604 }


        public enum Others { AllowReleaseResourceMes = 701 }


        /// <summary>
        /// Its only member is negative, unlike the positive values in every other enum here.
        /// </summary>
        public enum ProcResultCodes
        {
            AccountAlreadyOnFile = -100
        }

        public enum ReceiveFile { AllowTerminate = 270 }
        public enum ReleaseToOthers { DisplayDep = 250 }

        public enum Resource { AllowManageOthersResourceMes = 702 }

        public enum SetHoliday { SetH = 200, ModifyH = 201 }
        public enum ShowOthersLog { DisplayDep = 290, DisplayDel = 291, DisplayExport = 292 }


        public enum WASearchOthers { SearchOther = 240 }
    }

}
