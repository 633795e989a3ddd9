/*
 * Stand-in for the native driver library pac_i8093W.dll and the i-8093W card behind it, with no
 * hardware. It exports the twelve functions that pac8093W.NativeMethods declares and keeps the card's
 * state in memory: slots 0 to 7, each with channels 0 to 2. Two extra exports, stub_i8093W_Turn
 * and stub_i8093W_SetLines, are the stand-in's own: tests and tries use them to do what a
 * turning encoder would do to the card.
 */
#include <string.h>

#define SLOTS 8
#define CHANNELS 3

/// <summary>
/// State of one encoder channel: its mode, its index XOR register, its 32-bit count and the
/// levels of its A, B and C lines.
/// </summary>
typedef struct
{
    short mode;
    short xor_reg;
    int count;
    int a, b, c;
} channel_state;

static int initialised[SLOTS];
static channel_state channels[SLOTS][CHANNELS];

/// <summary>
/// Returns the channel's state, or 0 when the slot is outside 0-7 or not initialised, or the
/// channel is outside 0-2.
/// </summary>
static channel_state *find_channel(int Slot, int Channel)
{
    if (Slot < 0 || Slot >= SLOTS || !initialised[Slot] || Channel < 0 || Channel >= CHANNELS)
        return 0;
    return &channels[Slot][Channel];
}

short pac_i8093W_GetFirmwareVersion(int Slot)
{
    return find_channel(Slot, 0) ? 0x0101 : -1;
}

short pac_i8093W_GetLibVersion(void)
{
    return 0x0100;
}

/// <summary>
/// Writes the build date, NUL-terminated, into the caller's 32-byte buffer.
/// </summary>
void pac_i8093W_GetLibDate(unsigned char *libDate)
{
    strcpy((char *)libDate, __DATE__);
}

short pac_i8093W_Init(int Slot)
{
    if (Slot < 0 || Slot >= SLOTS)
        return 1;
    initialised[Slot] = 1;
    return 0;
}

short pac_i8093W_SetMode(int Slot, int Channel, short Mode)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch || Mode < 0 || Mode > 3)
        return 1;
    ch->mode = Mode;
    return 0;
}

short pac_i8093W_GetMode(int Slot, int Channel, short *Mode)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    *Mode = ch->mode;
    return 0;
}

short pac_i8093W_GetLineStatus(int Slot, int Channel, int *A_Status, int *B_Status, int *C_Status)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    *A_Status = ch->a;
    *B_Status = ch->b;
    *C_Status = ch->c;
    return 0;
}

/// <summary>
/// The index is the C line's level inverted: 0 when high, 1 when low.
/// </summary>
short pac_i8093W_GetIndex(int Slot, int Channel, short *C_Index)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    *C_Index = ch->c ? 0 : 1;
    return 0;
}

short pac_i8093W_SetXOR(int Slot, int Channel, short XOR)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    ch->xor_reg = XOR;
    return 0;
}

short pac_i8093W_GetXOR(int Slot, int Channel, short *XOR)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    *XOR = ch->xor_reg;
    return 0;
}

short pac_i8093W_Read32BitEncoder(int Slot, int Channel, int *EncoderValue)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    *EncoderValue = ch->count;
    return 0;
}

short pac_i8093W_ResetEncoder(int Slot, int Channel)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    ch->count = 0;
    return 0;
}

/// <summary>
/// Stand-in only: adds a signed number of counts to the channel's count, wrapping at 32 bits.
/// </summary>
short stub_i8093W_Turn(int Slot, int Channel, int Counts)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    ch->count = (int)((unsigned int)ch->count + (unsigned int)Counts);
    return 0;
}

/// <summary>
/// Stand-in only: sets the levels of the channel's A, B and C lines, each 0 (low) or 1 (high).
/// </summary>
short stub_i8093W_SetLines(int Slot, int Channel, int A, int B, int C)
{
    channel_state *ch = find_channel(Slot, Channel);
    if (!ch)
        return 1;
    ch->a = A != 0;
    ch->b = B != 0;
    ch->c = C != 0;
    return 0;
}
