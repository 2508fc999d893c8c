/*
 * Stand-in for the BIOS driver (int15.dll) that Framework.Utility.CommonFunctions calls to reach
 * the BIOS (INT 15h) of the machine, a device this machine lacks. Mono maps int15.dll here
 * through the dllmap beside that assembly.
 *
 * The BIOS keeps numbered items (passwords, boot sequence, asset tag, fast boot, D2D, OBR state
 * and event, port states) as bytes; what is written is read back for the life of the process.
 * Nothing is set at start.
 */
#include <stdint.h>
#include <string.h>
#include <pthread.h>

#define ITEMS 64
#define ITEM_SIZE 64

static uint8_t items[ITEMS][ITEM_SIZE];
static int32_t lengths[ITEMS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Copies the item into the buffer; returns the bytes copied, or -1 for an unknown item. */
int32_t Int15Read(int32_t item, uint8_t *buffer, int32_t size)
{
    int32_t n;
    if (item < 0 || item >= ITEMS || buffer == NULL || size < 0)
        return -1;
    pthread_mutex_lock(&lock);
    n = lengths[item] < size ? lengths[item] : size;
    memcpy(buffer, items[item], (size_t)n);
    pthread_mutex_unlock(&lock);
    return n;
}

/* Replaces the item with the data; returns 0, or -1 for an unknown item or data too long. */
int32_t Int15Write(int32_t item, const uint8_t *data, int32_t size)
{
    if (item < 0 || item >= ITEMS || size < 0 || size > ITEM_SIZE || (data == NULL && size > 0))
        return -1;
    pthread_mutex_lock(&lock);
    if (size > 0)
        memcpy(items[item], data, (size_t)size);
    lengths[item] = size;
    pthread_mutex_unlock(&lock);
    return 0;
}
