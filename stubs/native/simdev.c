/* Stand-in for the USB drives and hubs of this machine: the device list named by UFD_SIM_DEVICES
 * (see simdev.h and stubs/devices.ini). Parsed as stubs/SimDrives.cs parses it. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "simdev.h"

void sim_copy(char *out, const char *in, int size)
{
    if (size <= 0) return;
    strncpy(out, in, size - 1);
    out[size - 1] = 0;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static int to_int(const char *v, int def)
{
    if (!*v) return def;
    if (v[0] == '0' && (v[1] == 'x' || v[1] == 'X')) return (int)strtol(v + 2, NULL, 16);
    return atoi(v);
}

static void upper(char *s)
{
    for (; *s; s++) *s = (char)toupper((unsigned char)*s);
}

void sim_load(sim_list *list)
{
    const char *name = getenv("UFD_SIM_DEVICES");
    FILE *f = name && *name ? fopen(name, "r") : NULL;
    char line[1024];
    sim_drive *d = NULL;
    sim_hub *h = NULL;
    int i, top = 0;

    memset(list, 0, sizeof(*list));
    while (f && fgets(line, sizeof(line), f))
    {
        char *s = trim(line), *eq, *key, *val, *sc;
        if (!*s || *s == ';' || *s == '#') continue;
        if (*s == '[')
        {
            char *sec = trim(s + 1);
            char *end = strchr(sec, ']');
            if (end) *end = 0;
            sec = trim(sec);
            d = NULL;
            h = NULL;
            if (strncasecmp(sec, "Drive", 5) == 0 && list->drives < SIM_MAX_DRIVES)
            {
                d = &list->drive[list->drives++];
                sim_copy(d->section, sec, sizeof(d->section));
                sim_copy(d->serial, sec, sizeof(d->serial));
                strcpy(d->vid, "13FE");
                strcpy(d->pid, "4300");
                d->plugged = 1;
            }
            else if (strncasecmp(sec, "Hub", 3) == 0 && isdigit((unsigned char)sec[3]))
            {
                int n = atoi(sec + 3);
                if (n < SIM_MAX_HUBS)
                {
                    h = &list->hub[n];
                    if (n + 1 > top) top = n + 1;
                }
            }
            continue;
        }
        eq = strchr(s, '=');
        if (!eq || (!d && !h)) continue;
        *eq = 0;
        key = trim(s);
        val = eq + 1;
        sc = strchr(val, ';');
        if (sc) *sc = 0;
        val = trim(val);
        if (h)
        {
            if (!strcasecmp(key, "Path")) sim_copy(h->path, val, sizeof(h->path));
            else if (!strcasecmp(key, "Ports")) h->ports = to_int(val, 0);
            continue;
        }
        if (!strcasecmp(key, "Hub")) d->hub = to_int(val, 0);
        else if (!strcasecmp(key, "Port")) d->port = to_int(val, 0);
        else if (!strcasecmp(key, "Plugged")) d->plugged = to_int(val, 1) != 0;
        else if (!strcasecmp(key, "Serial")) sim_copy(d->serial, val, sizeof(d->serial));
        else if (!strcasecmp(key, "VID") && *val) { sim_copy(d->vid, val, sizeof(d->vid)); upper(d->vid); }
        else if (!strcasecmp(key, "PID") && *val) { sim_copy(d->pid, val, sizeof(d->pid)); upper(d->pid); }
    }
    if (f) fclose(f);

    for (i = 0; i < list->drives; i++)
        if (list->drive[i].hub >= 0 && list->drive[i].hub < SIM_MAX_HUBS && list->drive[i].hub + 1 > top)
            top = list->drive[i].hub + 1;
    list->hubs = top > 0 ? top : 1;
    for (i = 0; i < list->hubs; i++)
    {
        sim_hub *hub = &list->hub[i];
        int j;
        if (!hub->path[0])
        {
            if (i == 0)
                strcpy(hub->path, "\\\\?\\usb#root_hub20#4&1c9d2b0&0#{f18a0e88-c30c-11d0-8815-00a0c906bed8}");
            else
                snprintf(hub->path, sizeof(hub->path), "\\\\?\\usb#vid_05e3&pid_0610#%d#{f18a0e88-c30c-11d0-8815-00a0c906bed8}", i);
        }
        if (hub->ports <= 0)
        {
            hub->ports = 4;
            for (j = 0; j < list->drives; j++)
                if (list->drive[j].hub == i && list->drive[j].port > hub->ports) hub->ports = list->drive[j].port;
        }
    }
}

void sim_instance_id(const sim_drive *d, char *out, int size)
{
    snprintf(out, size, "USB\\VID_%s&PID_%s\\%s", d->vid, d->pid, d->serial);
}

void sim_storage_path(const sim_drive *d, char *out, int size)
{
    char serial[128];
    int i;
    for (i = 0; d->serial[i] && i < (int)sizeof(serial) - 1; i++) serial[i] = (char)tolower((unsigned char)d->serial[i]);
    serial[i] = 0;
    snprintf(out, size, "\\\\?\\usbstor#disk&ven_sim&prod_ufd&rev_1.00#%s&0#{53f56307-b6bf-11d0-94f2-00a0c91efb8b}", serial);
}

int sim_drive_on_port(const sim_list *list, int hub, int port)
{
    int i;
    for (i = 0; i < list->drives; i++)
        if (list->drive[i].plugged && list->drive[i].hub == hub && list->drive[i].port == port) return i;
    return -1;
}

void sim_driver_key(int drive, char *out, int size)
{
    snprintf(out, size, "{36fc9e60-c465-11cf-8056-444553540000}\\%04d", drive);
}
