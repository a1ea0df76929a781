/*
 * Builds the device lists for the device-selection side. Each public method names a device type
 * and hands the shared prober a lambda that constructs that type's driver task for a board number.
 * The prober tries board numbers in order and lists a board when construction returns without
 * throwing. Several device types share one task class, so they are probed the same way. The
 * simulation list is the only one returned without probing.
 */
using System;
using System.Collections.Generic;

namespace JalvaVio.Device
{
    /// <summary>
    /// 各类设备的设备列表：逐个板卡号打开该卡的驱动任务，能打开的板卡列为"设备类型:板卡号"
    /// </summary>
    static class Device
    {
        //查找的最大板卡号
        private const int MaxBoardCount = 8;

        /// <summary>
        /// A board answers when the driver's task for it can be created; every failure means no
        /// board at that number.
        /// </summary>
        private static List<string> GetDeviceList(SupportDeviceType deviceType, Func<int, object> openBoard)
        {
            // Starts empty, so a type with no boards yields an empty list rather than null.
            List<string> deviceList = new List<string>();
            // Boards 0 through MaxBoardCount - 1 (0 to 7) are tried in ascending order, which is
            // also the list order. A board numbered 8 or more is never found.
            for (int board = 0; board < MaxBoardCount; board++)
            {
                try
                {
                    // The constructed task is discarded; only whether construction throws decides
                    // presence. Each call to a list method probes all eight numbers again.
                    openBoard(board);
                    // Reached only when the probe returned. string.Format renders the type, so for
                    // an enum it is its name: board 3 of JYUSB61902 gives "JYUSB61902:3".
                    deviceList.Add(string.Format("{0}:{1}", deviceType, board));
                }
                catch (Exception)
                {
                }
            }
            return deviceList;
        }

        //模拟设备只有一块板卡
        public static List<string> SimulationDeviceList()
        {
            // No probing: exactly one entry, board 0.
            return new List<string> { string.Format("{0}:{1}", SupportDeviceType.Simulation, 0) };
        }

        public static List<string> JYUSB61902GetDeviceList()
        {
            // Presence is judged by building an analog-input task.
            return GetDeviceList(SupportDeviceType.JYUSB61902, board => new JYUSB61902.JYUSB61902AITask(board));
        }

        public static List<string> JYUSB67230GetDeviceList()
        {
            // Unlike most types, this one is probed with a digital-input task.
            return GetDeviceList(SupportDeviceType.JYUSB67230, board => new JYUSB67230.JYUSB67230DITask(board));
        }

        public static List<string> JYUSB61903GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYUSB61903, board => new JYUSB61903.JYUSB61903AITask(board));
        }

        public static List<string> JYPXIe5510GetDeviceList()
        {
            // ZALLENOR.JY5500AITask is the probe for nine types (the 5510, 5511, 5515 and 5516
            // variants). Any board number it accepts is listed under each of those types that is
            // asked for.
            return GetDeviceList(SupportDeviceType.JYPXIe5510, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> JYUSB5510GetDeviceList()
        {
            // Same probe as the other JY5500 types, so the board numbers found match theirs.
            return GetDeviceList(SupportDeviceType.JYUSB5510, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> JYPCIe5510GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5510, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> JYPXIe5511GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe5511, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> JYPCIe5511GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5511, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> JYPXIe5516GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe5516, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> JYPCIe5516GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5516, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> IxviTraGetDeviceList()
        {
            // Each of these named types constructs its own namespace's AI task with only the board
            // number.
            return GetDeviceList(SupportDeviceType.IxviTra, board => new IxviTra.IxviTraAITask(board));
        }

        public static List<string> JalnoTiaGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JalnoTia, board => new JalnoTia.JalnoTiaAITask(board));
        }

        public static List<string> DradeNorGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.DradeNor, board => new DradeNor.DradeNorAITask(board));
        }

        public static List<string> JYPXIe69852GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe69852, board => new JYPXIe69852.JYPXIe69852AITask(board));
        }

        public static List<string> JYPXI62206GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXI62206, board => new JYPXI62206.JYPXI62206AITask(board));
        }

        public static List<string> JYUSB61210GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYUSB61210, board => new JYUSB61210.JYUSB61210AITask(board));
        }

        public static List<string> ELDETOGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.ELDETO, board => new ELDETO.ELDETOAITask(board));
        }

        public static List<string> BrareRelGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.BrareRel, board => new BrareRel.BrareRelAITask(board));
        }

        public static List<string> JYPXI62022GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXI62022, board => new JYPXI62022.JYPXI62022AITask(board));
        }

        public static List<string> JYPXIe5515GetDeviceList()
        {
            // The 5515 variants also reuse the JY5500 task probe.
            return GetDeviceList(SupportDeviceType.JYPXIe5515, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> JYPCIe5515GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5515, board => new ZALLENOR.JY5500AITask(board));
        }

        public static List<string> OBNORIAGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.OBNORIA, board => new OBNORIA.OBNORIAAITask(board));
        }

        public static List<string> JYPXIe5315GetDeviceList()
        {
            // PRITATIX.JY5310AITask probes five types: the 5315 variants on three buses and the
            // 5312 variants on two.
            return GetDeviceList(SupportDeviceType.JYPXIe5315, board => new PRITATIX.JY5310AITask(board));
        }

        public static List<string> JYPCIe5315GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5315, board => new PRITATIX.JY5310AITask(board));
        }

        public static List<string> JYUSB5315GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYUSB5315, board => new PRITATIX.JY5310AITask(board));
        }

        public static List<string> JYPXIe5312GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe5312, board => new PRITATIX.JY5310AITask(board));
        }

        public static List<string> JYPCIe5312GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5312, board => new PRITATIX.JY5310AITask(board));
        }

        public static List<string> JYPXIe6301GetDeviceList()
        {
            // Besides the board, the probe passes the terminal setting that JYPXIe6301AIConfigForm
            // holds at the moment of the call. Whatever it holds then is used for every board
            // number tried.
            return GetDeviceList(SupportDeviceType.JYPXIe6301, board => new SOLLAREX.JY6301AITask(board, AI.Config.JYPXIe6301AIConfigForm.terminal));
        }

        public static List<string> JYPXIe6302GetDeviceList()
        {
            // The 6302 task takes only the board number, unlike the 6301 probe.
            return GetDeviceList(SupportDeviceType.JYPXIe6302, board => new SOLLEREL.JY6302AITask(board));
        }

        public static List<string> JYPCIe6301GetDeviceList()
        {
            // Same two-argument probe as the PXIe 6301, including the shared terminal setting.
            return GetDeviceList(SupportDeviceType.JYPCIe6301, board => new SOLLAREX.JY6301AITask(board, AI.Config.JYPXIe6301AIConfigForm.terminal));
        }

        public static List<string> JYPCIe6302GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe6302, board => new SOLLEREL.JY6302AITask(board));
        }

        public static List<string> JYPXIe5321GetDeviceList()
        {
            // TELTEZO.JY5320AITask is the probe for eight types: 5321 through 5324, each on PXIe
            // and PCIe.
            return GetDeviceList(SupportDeviceType.JYPXIe5321, board => new TELTEZO.JY5320AITask(board));
        }

        public static List<string> JYPXIe5322GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe5322, board => new TELTEZO.JY5320AITask(board));
        }

        public static List<string> JYPXIe5323GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe5323, board => new TELTEZO.JY5320AITask(board));
        }

        public static List<string> JYPXIe5324GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe5324, board => new TELTEZO.JY5320AITask(board));
        }

        public static List<string> JYPCIe5321GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5321, board => new TELTEZO.JY5320AITask(board));
        }

        public static List<string> JYPCIe5322GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5322, board => new TELTEZO.JY5320AITask(board));
        }

        public static List<string> JYPCIe5323GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5323, board => new TELTEZO.JY5320AITask(board));
        }

        public static List<string> JYPCIe5324GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5324, board => new TELTEZO.JY5320AITask(board));
        }

        public static List<string> JYPCIe5211GetDeviceList()
        {
            // Probed with a digital-input task, shared by the PCIe and PXIe 5211.
            return GetDeviceList(SupportDeviceType.JYPCIe5211, board => new MELDALIA.JY5211DITask(board));
        }

        public static List<string> JYPXIe5211GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe5211, board => new MELDALIA.JY5211DITask(board));
        }

        public static List<string> JYPXIe5711GetDeviceList()
        {
            // JY5710.JY5710DITask, a digital-input task, probes both 5711 variants.
            return GetDeviceList(SupportDeviceType.JYPXIe5711, board => new JY5710.JY5710DITask(board));
        }

        public static List<string> JYPCIe5711GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5711, board => new JY5710.JY5710DITask(board));
        }

        public static List<string> AlsaDexGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.AlsaDex, board => new AlsaDex.AlsaDexAITask(board));
        }

        public static List<string> BelbeDexGetDeviceList()
        {
            // Probed with an analog-output task, so presence depends on that task building.
            return GetDeviceList(SupportDeviceType.BelbeDex, board => new BelbeDex.BelbeDexAOTask(board));
        }

        public static List<string> JYPCIe69814GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe69814, board => new JYPCIe69814.JYPCIe69814AITask(board));
        }

        public static List<string> ObroTixGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.ObroTix, board => new ObroTix.ObroTixAITask(board));
        }

        public static List<string> JYPXIe9817GetDeviceList()
        {
            // JY9810.JY9810AITask probes six types: the 9817, 9817H and 9815, each on PXIe and
            // PCIe.
            return GetDeviceList(SupportDeviceType.JYPXIe9817, board => new JY9810.JY9810AITask(board));
        }

        public static List<string> JYPXIe9817HGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe9817H, board => new JY9810.JY9810AITask(board));
        }

        public static List<string> JYPCIe9817HGetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe9817H, board => new JY9810.JY9810AITask(board));
        }

        public static List<string> JYPXIe9818GetDeviceList()
        {
            // One task class covers both buses of the 9818; the 9813, 5113 and 9516 pairs below
            // follow the same pattern.
            return GetDeviceList(SupportDeviceType.JYPXIe9818, board => new MELMETO.JY9818AITask(board));
        }

        public static List<string> JYPCIe9818GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe9818, board => new MELMETO.JY9818AITask(board));
        }

        public static List<string> JYPXIe9813GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe9813, board => new ZALDARIX.JY9813AITask(board));
        }

        public static List<string> JYPCIe9813GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe9813, board => new ZALDARIX.JY9813AITask(board));
        }

        public static List<string> JYPXIe5113GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe5113, board => new VALDERIX.JY5113AITask(board));
        }

        public static List<string> JYPCIe5113GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe5113, board => new VALDERIX.JY5113AITask(board));
        }

        public static List<string> JYPXIe9815GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe9815, board => new JY9810.JY9810AITask(board));
        }

        public static List<string> JYPCIe9817GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe9817, board => new JY9810.JY9810AITask(board));
        }

        public static List<string> JYPCIe9815GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe9815, board => new JY9810.JY9810AITask(board));
        }

        public static List<string> JYPXIe9516GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPXIe9516, board => new ZENDEREX.JY9516AITask(board));
        }

        public static List<string> JYPCIe9516GetDeviceList()
        {
            return GetDeviceList(SupportDeviceType.JYPCIe9516, board => new ZENDEREX.JY9516AITask(board));
        }
    }
}
