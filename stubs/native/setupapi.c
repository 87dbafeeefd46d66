/* Stand-in for setupapi.dll on this machine (loaded by Mono as libsetupapi.so): the simulated USB
 * tree of the device list (simdev.c) as USB.cs lists it:
 * - hub interfaces {f18a0e88-...}: one per hub (their paths open with kernel32.c's CreateFile);
 * - devices under the "USB" enumerator and USB device interfaces {A5DCBF10-...}: one per plugged
 *   drive on a hub port, instance id USB\VID_xxxx&PID_yyyy\serial, driver key as the hub reports;
 * - disk interfaces {53f56307-...}: one per plugged drive, path = the drive's storage path, whose
 *   CM_Get_Parent / CM_Get_Device_ID give the USB device's instance id.
 * Device sets and device nodes are small numbers (they fit an Int32). Strings are UTF-8. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "simdev.h"

#define SET_BASE 0x2000
#define MAX_SETS 64
#define NODE_HUB 0x10
#define NODE_USB 0x100
#define NODE_DISK 0x200

enum { KIND_HUB, KIND_USB_IF, KIND_USB_DEV, KIND_DISK_IF };

typedef struct {
    int used, kind, count;
    int node[SIM_MAX_DRIVES + SIM_MAX_HUBS];
    sim_list list;
} dev_set;

static dev_set *sets[MAX_SETS];

static dev_set *get_set(void *handle)
{
    intptr_t i = (intptr_t)handle - SET_BASE;
    return i >= 0 && i < MAX_SETS ? sets[i] : NULL;
}

/* The first overload passes a class GUID and an Int32 0, the other an Int32 0 and "USB". */
void *SetupDiGetClassDevs(void *guid, void *enumerator, void *hwnd, int flags)
{
    dev_set *s;
    int slot, i, kind;
    if ((uint32_t)(uintptr_t)guid != 0)
    {
        uint32_t d1 = *(uint32_t *)guid;
        if (d1 == 0xf18a0e88) kind = KIND_HUB;
        else if (d1 == 0xa5dcbf10) kind = KIND_USB_IF;
        else if (d1 == 0x53f56307) kind = KIND_DISK_IF;
        else return (void *)(intptr_t)-1;
    }
    else if ((uint32_t)(uintptr_t)enumerator != 0 && !strcasecmp((const char *)enumerator, "USB"))
        kind = KIND_USB_DEV;
    else
        return (void *)(intptr_t)-1;
    for (slot = 0; slot < MAX_SETS && sets[slot]; slot++) ;
    if (slot == MAX_SETS) return (void *)(intptr_t)-1;
    s = calloc(1, sizeof(dev_set));
    s->kind = kind;
    sim_load(&s->list);
    if (kind == KIND_HUB)
        for (i = 0; i < s->list.hubs; i++) s->node[s->count++] = NODE_HUB + i;
    else
        for (i = 0; i < s->list.drives; i++)
        {
            sim_drive *d = &s->list.drive[i];
            int on_port = d->hub >= 0 && d->hub < s->list.hubs && d->port >= 1 && d->port <= s->list.hub[d->hub].ports;
            if (!d->plugged) continue;
            if (kind == KIND_DISK_IF) s->node[s->count++] = NODE_DISK + i;
            else if (on_port) s->node[s->count++] = NODE_USB + i;
        }
    sets[slot] = s;
    return (void *)(intptr_t)(SET_BASE + slot);
}

int SetupDiDestroyDeviceInfoList(void *handle)
{
    intptr_t i = (intptr_t)handle - SET_BASE;
    if (i < 0 || i >= MAX_SETS || !sets[i]) return 0;
    free(sets[i]);
    sets[i] = NULL;
    return 1;
}

/* SP_DEVICE_INTERFACE_DATA: cbSize 0, InterfaceClassGuid 4, Flags 20, Reserved 24 (the member + 1) */
int SetupDiEnumDeviceInterfaces(void *handle, void *devinfo, void *guid, int index, unsigned char *data)
{
    dev_set *s = get_set(handle);
    if (!s || s->kind == KIND_USB_DEV || index < 0 || index >= s->count) return 0;
    memcpy(data + 4, guid, 16);
    *(int *)(data + 20) = 1;
    *(intptr_t *)(data + 24) = index + 1;
    return 1;
}

/* SP_DEVINFO_DATA: cbSize 0, ClassGuid 4, DevInst 20, Reserved 24 */
static void fill_devinfo(unsigned char *info, int node)
{
    if (!info) return;
    *(int *)(info + 20) = node;
    *(intptr_t *)(info + 24) = node;
}

static void node_path(dev_set *s, int node, char *out, int size)
{
    if (node >= NODE_DISK) sim_storage_path(&s->list.drive[node - NODE_DISK], out, size);
    else if (node >= NODE_USB)
    {
        sim_drive *d = &s->list.drive[node - NODE_USB];
        char vid[16], pid[16];
        int i;
        for (i = 0; d->vid[i]; i++) vid[i] = (char)(d->vid[i] | 0x20);
        vid[i] = 0;
        for (i = 0; d->pid[i]; i++) pid[i] = (char)(d->pid[i] | 0x20);
        pid[i] = 0;
        snprintf(out, size, "\\\\?\\usb#vid_%s&pid_%s#%s#{a5dcbf10-6530-11d2-901f-00c04fb951ed}", vid, pid, d->serial);
    }
    else sim_copy(out, s->list.hub[node - NODE_HUB].path, size);
}

/* SP_DEVICE_INTERFACE_DETAIL_DATA: cbSize 0, DevicePath 4 */
int SetupDiGetDeviceInterfaceDetail(void *handle, unsigned char *data, unsigned char *detail, int detail_size, int *required, unsigned char *devinfo)
{
    dev_set *s = get_set(handle);
    intptr_t index = data ? *(intptr_t *)(data + 24) - 1 : -1;
    char path[512];
    if (!s || index < 0 || index >= s->count) return 0;
    node_path(s, s->node[index], path, sizeof(path));
    if (required) *required = 4 + (int)strlen(path) + 1;
    if (!detail || detail_size < 4 + (int)strlen(path) + 1) return 0;
    strcpy((char *)detail + 4, path);
    fill_devinfo(devinfo, s->node[index]);
    return 1;
}

int SetupDiEnumDeviceInfo(void *handle, int index, unsigned char *devinfo)
{
    dev_set *s = get_set(handle);
    if (!s || s->kind != KIND_USB_DEV || index < 0 || index >= s->count) return 0;
    fill_devinfo(devinfo, s->node[index]);
    return 1;
}

/* Only SPDRP_DRIVER (9) of USB devices. */
int SetupDiGetDeviceRegistryProperty(void *handle, unsigned char *devinfo, int property, int *type, char *buf, int size, int *required)
{
    dev_set *s = get_set(handle);
    int node = devinfo ? *(int *)(devinfo + 20) : 0;
    char key[128];
    if (!s || property != 9 || node < NODE_USB || node >= NODE_DISK) return 0;
    sim_driver_key(node - NODE_USB, key, sizeof(key));
    if (type) *type = 1;
    if (required) *required = (int)strlen(key) + 1;
    if (!buf || size < (int)strlen(key) + 1) return 0;
    strcpy(buf, key);
    return 1;
}

/* Device ids of the simulated nodes; the list is read again for CM_ calls. */
static int node_id(const sim_list *list, int node, char *out, int size)
{
    if (node >= NODE_DISK && node - NODE_DISK < list->drives)
        snprintf(out, size, "USBSTOR\\DISK&VEN_SIM&PROD_UFD&REV_1.00\\%s&0", list->drive[node - NODE_DISK].serial);
    else if (node >= NODE_USB && node - NODE_USB < list->drives)
        sim_instance_id(&list->drive[node - NODE_USB], out, size);
    else if (node >= NODE_HUB && node - NODE_HUB < list->hubs)
        snprintf(out, size, node == NODE_HUB ? "USB\\ROOT_HUB20\\4&1C9D2B0&0" : "USB\\VID_05E3&PID_0610\\%d", node - NODE_HUB);
    else
        return 0;
    return 1;
}

int SetupDiGetDeviceInstanceId(void *handle, unsigned char *devinfo, char *buf, int size, int *required)
{
    dev_set *s = get_set(handle);
    char id[512];
    if (!s || !devinfo || !node_id(&s->list, *(int *)(devinfo + 20), id, sizeof(id))) return 0;
    if (required) *required = (int)strlen(id) + 1;
    if (!buf || size < (int)strlen(id) + 1) return 0;
    strcpy(buf, id);
    return 1;
}

/* CONFIGRET: 0 CR_SUCCESS, 13 CR_NO_SUCH_DEVNODE */
int CM_Get_Parent(intptr_t *parent, int node, int flags)
{
    sim_list list;
    sim_load(&list);
    if (node >= NODE_DISK && node - NODE_DISK < list.drives) *parent = NODE_USB + (node - NODE_DISK);
    else if (node >= NODE_USB && node - NODE_USB < list.drives) *parent = NODE_HUB + list.drive[node - NODE_USB].hub;
    else return 13;
    return 0;
}

int CM_Get_Device_ID(intptr_t node, char *buf, int size, int flags)
{
    sim_list list;
    char id[512];
    sim_load(&list);
    if (!node_id(&list, (int)node, id, sizeof(id))) return 13;
    sim_copy(buf, id, size);
    return 0;
}
