/* Stand-in for the USB drives and hubs of this machine, as the Windows stand-ins see them: reads
 * the device list (INI) named by the environment variable UFD_SIM_DEVICES, the same file
 * stubs/SimDrives.cs reads (sample: stubs/devices.ini). */
#ifndef SIMDEV_H
#define SIMDEV_H

#define SIM_MAX_DRIVES 64
#define SIM_MAX_HUBS 16

typedef struct {
    char section[64];
    int hub, port, plugged;
    char vid[16], pid[16], serial[128];
} sim_drive;

typedef struct {
    char path[256];
    int ports;
} sim_hub;

typedef struct {
    sim_drive drive[SIM_MAX_DRIVES];
    int drives;
    sim_hub hub[SIM_MAX_HUBS];
    int hubs;
} sim_list;

/* Reads the list: drives ([Drive*]) and hubs 0..highest Hub number named by a drive or a [HubN]
 * section (at least hub 0). */
void sim_load(sim_list *list);
/* USB\VID_xxxx&PID_yyyy\serial */
void sim_instance_id(const sim_drive *d, char *out, int size);
/* \\?\usbstor#disk&ven_sim&prod_ufd&rev_1.00#<serial>&0#{53f56307-...} */
void sim_storage_path(const sim_drive *d, char *out, int size);
/* The plugged drive on hub/port, or -1. */
int sim_drive_on_port(const sim_list *list, int hub, int port);
/* {36fc9e60-c465-11cf-8056-444553540000}\\<nnnn>: the drive's USB driver key */
void sim_driver_key(int drive, char *out, int size);
/* Copies with truncation to size-1 and a NUL. */
void sim_copy(char *out, const char *in, int size);

#endif
