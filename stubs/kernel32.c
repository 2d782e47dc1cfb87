/* Stand-in for kernel32's INI calls GetPrivateProfileString and WritePrivateProfileString,
   which this machine lacks; only the forms that INIFile uses, built on GLib's GKeyFile. */
#include <glib.h>
#include <string.h>

static GKeyFile *load(const char *file)
{
    GKeyFile *keyFile = g_key_file_new();
    g_key_file_load_from_file(keyFile, file, G_KEY_FILE_NONE, NULL);
    return keyFile;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *file)
{
    GKeyFile *keyFile = load(file);
    gchar *value = g_key_file_get_value(keyFile, section, key, NULL);
    g_strlcpy(buffer, value != NULL ? value : def, size);
    g_free(value);
    g_key_file_free(keyFile);
    return strlen(buffer);
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    GKeyFile *keyFile;
    gboolean saved;
    if (section == NULL && key == NULL && value == NULL)
    {
        return 1;
    }
    keyFile = load(file);
    if (key == NULL)
    {
        g_key_file_remove_group(keyFile, section, NULL);
    }
    else
    {
        g_key_file_set_value(keyFile, section, key, value);
    }
    saved = g_key_file_save_to_file(keyFile, file, NULL);
    g_key_file_free(keyFile);
    return saved;
}
