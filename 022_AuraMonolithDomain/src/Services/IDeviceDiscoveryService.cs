using System.Collections.Generic;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Services
{
    /// <summary>
    /// Discovers Moonraker devices on the local network.
    /// </summary>
    public interface IDeviceDiscoveryService
    {
        /// <summary>
        /// 开启发现Moonraker设备方法
        /// </summary>
        /// <param name="port">放行端口 默认7125</param>
        /// <param name="timeoutSeconds">超时时间 默认3秒</param>
        Task StartDiscoveryAsync(int port = 7125, int timeoutSeconds = 3);
        
        /// <summary>
        /// 返回发现的设备
        /// </summary>
        List<DiscoveredDevice> GetDiscoveredDevices();
        
        /// <summary>
        /// 清除发现的设备
        /// </summary>
        void ClearDiscoveredDevices();
        
        /// <summary>
        /// 发现设备状态
        /// </summary>
        bool IsDiscovering { get; }

        /// <summary>
        /// 标记上次发现的时间
        /// </summary>
        DateTime? LastDiscoveryTime { get; }
    }   
}
