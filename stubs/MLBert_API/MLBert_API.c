/* Stand-in for MLBert_API.dll, the vendor's native driver of the network-attached ZENBERIO-400 BERT board
 * (board ID 0x0FCC, the "4044/4054" API the program P/Invokes in ZENBERIO-400/app_code/Wrapper.MLBert_API.cs).
 * Neither the driver nor the board can be had, so this file is the board: it keeps the board's state in
 * memory and does the work on it, exporting only the entry points the program reaches.
 *
 * - The board answers at MLBERT_BOARD_IP (default 127.0.0.1); a malformed or any other address is refused.
 * - The adapter plugged is MLBERT_BOARD_ADAPTER (TransceiverType: 1 QSFP-DD, 2 OSFP, 3 QSFP, 4 SFP, 5 CFP2,
 *   6 SFP-DD; default 1), with a module in it unless MLBERT_BOARD_MODULE=0; both are read at connect.
 * - The module is an optical loopback: each lane's receiver gets the light of its own transmitter, so a
 *   BERT channel carries signal while its module lane transmits and its RX output is on.
 * - Control pins read back as written, 1 = asserted: MODRST/RST 1 holds the module in reset (it stops
 *   answering), MODSEL 1 selects it, MODINIT/MODLP/LPMODE/LOPWR/InitMode 1 is low power (lasers off).
 * - bool entry points return int32 0/1; i32 result codes are 0 = OK, -1 = refused.
 *
 * Build: Linux    gcc -shared -fPIC -O2 -o MLBert_API.dll MLBert_API.c -lpthread -lm
 *        Windows  (x86, __stdcall, the undecorated names of MLBert_API.def)
 *                 i686-w64-mingw32-gcc -shared -O2 -static-libgcc -o MLBert_API.dll MLBert_API.c MLBert_API.def -Wl,--enable-stdcall-fixup
 *                 or  cl /LD /O2 MLBert_API.c /link /DEF:MLBert_API.def /OUT:MLBert_API.dll
 */
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#ifdef _WIN32
#include <windows.h>
#define API __stdcall
static SRWLOCK mtx = SRWLOCK_INIT;
#define LOCK() AcquireSRWLockExclusive(&mtx)
#define UNLOCK() ReleaseSRWLockExclusive(&mtx)
static double now_s(void) { return GetTickCount64() / 1000.0; }
static const char *env(const char *n, char *b, DWORD sz) { return GetEnvironmentVariableA(n, b, sz) ? b : NULL; }
#else
#include <pthread.h>
#include <time.h>
#define API
static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;
#define LOCK() pthread_mutex_lock(&mtx)
#define UNLOCK() pthread_mutex_unlock(&mtx)
static double now_s(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return t.tv_sec + t.tv_nsec / 1e9; }
static const char *env(const char *n, char *b, int sz) { (void)b; (void)sz; return getenv(n); }
#endif

typedef int32_t B32;
enum { NA, QDD, OSFP, QSFP, SFP, CFP2, SFPDD, CFP8 };
static const int LANES[] = { 0, 8, 8, 4, 1, 8, 2, 0 };
static const uint8_t IDENT[] = { 0, 0x18, 0x19, 0x11, 0x03, 0x11, 0x1A };
static const char *PART[] = { "", "QSFPDD-LPBK-8L", "OSFP-LPBK-8L", "QSFP28-LPBK-4L", "SFP28-LPBK-1L", "CFP2-LPBK-8L", "SFPDD-LPBK-2L" };
enum { P_LP, P_RST, P_SEL, P_TXDIS, P_TXDIS2, P_RS0, P_RS1, P_RS0B, P_RS1B, P_RSVD, P_RSVD2, P_PA0, P_PA1, P_PA2, P_PC1, P_PC2, P_PC3, NPIN };
enum { S_PRS, S_INT, S_LOS, S_LOS2, S_TXF, S_GLB, S_HIPWR, S_READY, S_FAULT, S_ABS };
enum { V_ALL, V_BASE, V_TX, V_RX, I_ALL, I_BASE, I_TX, I_RX };
#define FW_REV 2.1
#define API_REV 1.0   /* this stand-in's own revision, shown in the About window */
#define BOARD_ID 0x0FCC

typedef struct
{
    int tx, rx, txinv, rxinv, inner, outer, pre, post, main_, tap[7], dsp, ctle;
    uint32_t ulo, uhi;
    double level;
    int inj_on, inj_gap, inj_mode, inj_words;   /* error injector */
    double inj_t0;
    uint64_t inj_done;
    double err, cw, corr, uncorr, ser[15];    /* BER and FEC counters */
} chan_t;

static struct
{
    int inited, connected, configured, txlock, eye, clksrc, precode, gray, fec, fectype, side, clkout, clkdiv;
    uint32_t ip;
    double rate;
    char paths[3][260];
    uint16_t reg[0x10000];
    chan_t ch[8];
    int ber_run;
    double ber_t0, ber_last, ber_stop;
    int adapter, present, pin[NPIN];
    uint8_t lower[128], page[256][128], a0[256];   /* module memory; SFP: a0 = A0h, lower/page = A2h */
    uint16_t mdio[0x10000];                     /* CFP2 MDIO registers */
} B;

/* ---------------------------------------------------------------- board state ---------------------------------------------------------------- */
static void init_once(void)
{
    int c;
    if (B.inited)
        return;
    B.inited = 1;
    B.rate = NAN;
    B.clkout = B.clkdiv = -1;
    B.reg[31] = 1;                                  /* board revision B */
    B.reg[0x500] = 0x0002;                          /* [0].1 internal CTLE */
    B.reg[0x501] = 0x000F;                          /* [1].0-3 SNR PAM4/NRZ/high/low rate */
    B.reg[0x502] = 0x001F;                          /* [2].0-4 alien XTalk, TX lock, lane map, TX PLL clock out, resync */
    B.reg[0x503] = 0x0005;                          /* [3].0 pre-coding, [3].2 FEC */
    B.reg[0x504] = 0x0004;                          /* [4].2 stacked SFP-DD */
    B.reg[0x505] = 0x0001;                          /* [5].0 advanced receiver */
    B.reg[0x600] = 0xABCD;                          /* TX PLL clock out fitted */
    for (c = 0; c < 8; c++)
    {
        B.ch[c].level = 100;
        B.ch[c].main_ = 1000;
        B.ch[c].inner = 1000;
        B.ch[c].outer = 2000;
    }
}

static double loss(double rate) { return rate / 60.0; }           /* share of the cursor the channel smears into ISI */
static double gain(int mode) { return mode ? 6.0 : 7.0; }         /* driver mV per amplitude step, low/high rate */
static int pam4(void) { return B.eye == 0; }
static double bps(void) { return B.configured ? B.rate * 1e9 * (pam4() ? 2 : 1) : 0; }

/* ---------------------------------------------------------------- module model ---------------------------------------------------------------- */
static int active(void) { return B.present && !B.pin[P_RST]; }
static int cmis(void) { return B.adapter == QDD || B.adapter == OSFP || B.adapter == SFPDD; }

static int txen(int l)
{
    int off = 0;
    if (!active() || B.pin[P_LP] || l >= LANES[B.adapter])
        return 0;
    switch (B.adapter)
    {
    case QDD: case OSFP: case SFPDD:
        off = (B.page[0x10][0] | B.page[0x10][2]) >> l & 1;          /* 128 data path deinit, 130 TX disable */
        if (B.adapter == SFPDD)
            off |= B.pin[l ? P_TXDIS2 : P_TXDIS];
        break;
    case QSFP: off = B.lower[86] >> l & 1; break;
    case SFP: off = B.pin[P_TXDIS]; break;
    case CFP2: off = B.pin[P_TXDIS] | (B.mdio[0xB013] >> l & 1); break;
    }
    return !off;
}

static int rxoff(int l)
{
    if (cmis())
        return (B.page[0x10][0] | B.page[0x10][10]) >> l & 1;      /* 138 RX output disable */
    return B.adapter == QSFP ? B.page[3][113] >> (l + 4) & 1 : 0;   /* page 3 byte 241 bits 4-7 */
}

static int anylos(void)
{
    int l;
    for (l = 0; l < LANES[B.adapter]; l++)
        if (!txen(l))
            return 1;
    return 0;
}

static double rail(int r)   /* watts drawn on a supply rail */
{
    int l, lanes = 0;
    double base = !B.present ? 0 : B.pin[P_RST] ? 0.25 : 1.0, tx, rx;
    for (l = 0; l < LANES[B.adapter]; l++)
        lanes += txen(l);
    tx = 0.4 * lanes;
    rx = active() && !B.pin[P_LP] ? 0.15 * LANES[B.adapter] : 0;
    return r == V_BASE ? base : r == V_TX ? tx + base / 2 : r == V_RX ? rx + base / 2 : base + tx + rx;
}

static double volts(int r) { return B.present ? 3.3 - 0.05 * rail(r) / 3.3 : 0; }
static double modtemp(void) { return 25 + 4 * rail(V_ALL); }
static double txpow(int l) { return txen(l) ? 1.0 - 0.004 * (modtemp() - 25) : 0; }   /* mW */
static double rxpow(int l) { return 0.8 * txpow(l); }                                 /* loopback fibre, 1 dB */

static void put16(uint8_t *p, double v) { int x = (int)lround(v); p[0] = (uint8_t)(x >> 8); p[1] = (uint8_t)x; }
static void putstr(uint8_t *p, const char *s) { size_t n = strlen(s); memset(p, ' ', 16); memcpy(p, s, n < 16 ? n : 16); }

static void refresh(void)   /* live monitor values into the module memory: temperature, Vcc, TX and RX power per lane */
{
    int l, f = B.adapter, q = f == QSFP, s = f == SFP;
    double t = modtemp() * 256, v = volts(V_ALL) * 10000;
    for (l = 0; l < LANES[f]; l++)
        if (f == CFP2)
            B.mdio[0xA2B0 + l] = (uint16_t)lround(txpow(l) * 1e4), B.mdio[0xA2D0 + l] = (uint16_t)lround(rxpow(l) * 1e4);
        else
            put16((q ? B.lower + 50 : s ? B.lower + 102 : B.page[0x11] + 26) + 2 * l, txpow(l) * 1e4),
                put16((q ? B.lower + 34 : s ? B.lower + 104 : B.page[0x11] + 58) + 2 * l, rxpow(l) * 1e4);
    if (f == CFP2)
        B.mdio[0xB02F] = (uint16_t)lround(t), B.mdio[0xB030] = (uint16_t)lround(v);
    else
        put16(B.lower + (q ? 22 : s ? 96 : 14), t), put16(B.lower + (q ? 26 : s ? 98 : 16), v);
    if (cmis())
        put16(B.lower + 22, v), put16(B.lower + 18, rail(V_ALL) / 3.3 / 2 * 32767);   /* SFP-DD reads its VCCT at 22; 18: module current, s16 of a 2 A full scale */
}

static void clear_controls(void)   /* what a module reset returns to defaults */
{
    B.lower[127] = 0;
    B.lower[86] = 0;
    memset(B.page[0x10], 0, sizeof B.page[0x10]);
    B.page[3][113] = 0;
    B.mdio[0xB013] = 0;
}

static void module_init(void)
{
    char sn[17];
    int i, f = B.adapter;
    memset(B.lower, 0, sizeof B.lower), memset(B.page, 0, sizeof B.page), memset(B.a0, 0, sizeof B.a0), memset(B.mdio, 0, sizeof B.mdio);
    memset(B.pin, 0, sizeof B.pin);
    B.pin[P_SEL] = 1;
    if (f < QDD || f > SFPDD)
        return;
    snprintf(sn, sizeof sn, "LB%d%08X", f, (unsigned)B.ip);
    B.lower[0] = B.page[0][0] = B.a0[0] = IDENT[f];
    if (f == SFP)
        putstr(B.a0 + 20, "STAND-IN"), putstr(B.a0 + 40, PART[f]), putstr(B.a0 + 68, sn);
    else if (f == QSFP)
        putstr(B.page[0] + 20, "STAND-IN"), putstr(B.page[0] + 40, PART[f]), putstr(B.page[0] + 68, sn);
    else if (f == CFP2)
        for (i = 0; i < 16; i++)
        {
            B.mdio[0x8021 + i] = i < 8 ? (uint8_t)"STAND-IN"[i] : ' ';
            B.mdio[0x8034 + i] = i < (int)strlen(PART[f]) ? (uint8_t)PART[f][i] : ' ';
            B.mdio[0x8044 + i] = i < (int)strlen(sn) ? (uint8_t)sn[i] : ' ';
        }
    else
        putstr(B.page[0] + 1, "STAND-IN"), putstr(B.page[0] + 20, PART[f]), putstr(B.page[0] + 38, sn);
}

/* ---------------------------------------------------------------- lanes, lock, counters ---------------------------------------------------------------- */
static int sig(int c) { return B.txlock && txen(c) && !rxoff(c); }

static int locked(int c)
{
    chan_t *k = &B.ch[c];
    return sig(c) && (k->tx == 8 ? 15 : k->tx) == k->rx && k->txinv == k->rxinv;   /* tx 8 sends the user pattern, rx 15 checks it */
}

static void burst(chan_t *k, double n, int symbols, int bits)   /* n bursts of errored symbols, each inside one codeword */
{
    k->err += n * bits;
    if (symbols > (B.fectype ? 15 : 7))
        k->uncorr += n;
    else
    {
        k->corr += n;
        if (symbols < 15)
            k->ser[symbols] += n;
    }
}

static int word_mode(int m) { return m == 0 || m == 2 || m == 7; }   /* 0 continuous words, 1|3 continuous bit per word, 2|7 one word, else one bit */
static int continuous(int m) { return m == 0 || m == 1 || m == 3; }

static void clear_counters(chan_t *k, double t)
{
    k->err = k->cw = k->corr = k->uncorr = 0;
    memset(k->ser, 0, sizeof k->ser);
    k->inj_t0 = t;
    k->inj_done = 0;
}

static void update(void)   /* bring the counters up to now */
{
    int c;
    double t = now_s(), dt, cwb = B.fectype ? 5440 : 5280;
    if (!B.ber_run)
        return;
    dt = t - B.ber_last;
    B.ber_last = t;
    for (c = 0; c < 8; c++)
    {
        chan_t *k = &B.ch[c];
        double bits = bps() * dt;
        k->cw += bits / cwb;
        if (!locked(c))
        {
            k->err += bits / 2;   /* an unlocked checker sees random data */
            k->uncorr += bits / cwb;
        }
        if (k->inj_on && continuous(k->inj_mode))
        {
            uint64_t n = (uint64_t)((t - k->inj_t0) * 1000.0 / (k->inj_gap + 1));   /* one burst per (gap+1) ms */
            if (locked(c) && k->inj_words > 0)
                burst(k, (double)(n - k->inj_done), k->inj_words, k->inj_words * (word_mode(k->inj_mode) ? 10 : 1));
            k->inj_done = n;
        }
    }
}

static int ok(uint8_t inst)
{
    init_once();
    update();
    return inst == 0 && B.connected;
}

static void resync(int c)
{
    int i;
    for (i = 0; i < 8; i++)
        if (c == 8 || c == i)
            clear_counters(&B.ch[i], now_s());
}

static uint32_t parse_ip(const char *s, int *good)
{
    unsigned a[4];
    char tail;
    int i;
    *good = s && sscanf(s, "%3u.%3u.%3u.%3u%c", &a[0], &a[1], &a[2], &a[3], &tail) == 4 && strspn(s, "0123456789.") == strlen(s);
    for (i = 0; *good && i < 4; i++)
        *good = a[i] < 256;
    return *good ? a[0] << 24 | a[1] << 16 | a[2] << 8 | a[3] : 0;
}

/* ---------------------------------------------------------------- A. connection, board info, registers ---------------------------------------------------------------- */
B32 API APIConnect(uint8_t inst, const char *ip)
{
    char b[64];
    const char *want, *ad, *mo;
    int g1, g2, adapter, present;
    uint32_t a, w;
    LOCK();
    init_once();
    want = env("MLBERT_BOARD_IP", b, sizeof b);
    w = parse_ip(want ? want : "127.0.0.1", &g2);
    a = parse_ip(ip, &g1);
    if (inst == 0 && g1 && g2 && a == w)
    {
        ad = env("MLBERT_BOARD_ADAPTER", b, sizeof b);
        adapter = ad ? atoi(ad) : QDD;
        adapter = adapter >= QDD && adapter <= SFPDD ? adapter : NA;
        mo = env("MLBERT_BOARD_MODULE", b, sizeof b);
        present = !(mo && atoi(mo) == 0) && adapter != NA;
        B.ip = a;
        if (adapter != B.adapter || present != B.present)
        {
            B.adapter = adapter, B.present = present;
            module_init();
        }
        B.connected = 1;
    }
    UNLOCK();
    return inst == 0 && g1 && g2 && a == w;
}

B32 API APIDisconnect(uint8_t inst)
{
    LOCK();
    init_once();
    if (inst == 0)
        B.connected = 0;
    UNLOCK();
    return inst == 0;
}

B32 API APIConfigureApplication(uint8_t inst, const char *cfg, const char *bath, const char *eye, int32_t bathEn, int32_t eyeEn)
{
    const char *p[3] = { cfg, bath, eye };
    int i;
    (void)bathEn, (void)eyeEn;
    if (inst != 0)
        return 0;
    LOCK();
    for (i = 0; i < 3; i++)
        snprintf(B.paths[i], sizeof B.paths[i], "%s", p[i] ? p[i] : "");
    UNLOCK();
    return 1;
}

int32_t API APIReadBoardID(uint8_t inst)
{
    int32_t r;
    LOCK();
    r = ok(inst) ? BOARD_ID : 0;
    UNLOCK();
    return r;
}

int32_t API APIReadSerialNumber(uint8_t inst, uint64_t *sn, int32_t *ver)
{
    int32_t r = -1;
    LOCK();
    if (ok(inst) && sn && ver)
    {
        *sn = (uint64_t)BOARD_ID << 32 | B.ip;   /* the board's serial: its ID and its address */
        *ver = 1;
        r = 0;
    }
    UNLOCK();
    return r;
}

double API APIReadFirmwareRevision(uint8_t inst)
{
    double r;
    LOCK();
    r = ok(inst) ? FW_REV : 0;
    UNLOCK();
    return r;
}

double API APIGetAPIRev(void)
{
    return API_REV;
}

B32 API APIReadAdapterType_4054(uint8_t inst, uint16_t *data)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && data))
        *data = (uint16_t)B.adapter;
    UNLOCK();
    return r;
}

B32 API APIAccessBoardRegister(uint8_t inst, uint8_t rw, uint16_t index, uint16_t reg, uint16_t *data)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && index == 0 && rw <= 1 && data))
    {
        if (rw == 0)
            *data = B.reg[reg];
        else
        {
            B.reg[reg] = *data;
            if (reg == 0x201 && *data == 0xFFFF)   /* re-sync the lane picked in 0x200 (0x4400, 0x4800 ... 0x7800) */
            {
                int hi = B.reg[0x200] >> 12, lo = B.reg[0x200] >> 8 & 0xF;
                if (hi >= 4 && hi <= 7 && (lo == 4 || lo == 8))
                    resync((hi - 4) * 2 + (lo == 8));
            }
        }
    }
    UNLOCK();
    return r;
}

static double load(void)   /* lanes running, weighted by line rate */
{
    int c;
    double s = 0;
    for (c = 0; c < 8; c++)
        s += sig(c) ? B.rate / 30.0 : 0;
    return s;
}

double API APITempRead(uint8_t inst, int32_t index)
{
    static const double base[5] = { 38, 42, 48, 40, 37 };   /* DAC, driver, FPGA, pre-driver, receiver at idle */
    double r = 0;
    LOCK();
    if (ok(inst) && index >= 0 && index < 5)
        r = base[index] + 2.5 * load() + (index == 4 ? 0.5 * rail(V_ALL) : 0);
    UNLOCK();
    return r;
}

B32 API APIReadCalibrationValues(uint8_t inst, double *v)
{
    int c, m, s;
    B32 r;
    LOCK();
    if ((r = ok(inst) && v))
        for (c = 0; c < 8; c++)
            for (m = 0; m < 2; m++)
                for (s = 0; s < 7; s++)
                    v[c * 14 + m * 7 + s] = (60 + 10 * s) * gain(m);   /* measured swing (mV) per amplitude step */
    UNLOCK();
    return r;
}

B32 API APIReadOptimalSettings(uint8_t inst, int32_t ch, int32_t mode, double *v)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && ch >= 0 && ch < 8 && (mode == 0 || mode == 1) && v))
    {
        double post = lround(1000 * loss(mode ? 22.5 : 7.5));   /* post cursor that cancels the loss at the band's middle rate */
        v[0] = 0, v[1] = 1000 - post, v[2] = post, v[3] = 1000, v[4] = 2000;
    }
    UNLOCK();
    return r;
}

/* ---------------------------------------------------------------- B. line rate, clock out, monitor ---------------------------------------------------------------- */
int32_t API APILineRateConfiguration_4044B(uint8_t inst, double rate, int32_t clksrc, int32_t eye, int32_t precode, int32_t gray, int32_t fec, int32_t fectype, int32_t side)
{
    int32_t r = -1;
    int c;
    LOCK();
    if (ok(inst) && (eye == 0 || eye == 1) && (fectype == 0 || fectype == 1))
    {
        B.rate = rate, B.clksrc = clksrc, B.eye = eye, B.precode = precode, B.gray = gray, B.fec = fec, B.fectype = fectype, B.side = side;
        B.configured = 1;
        B.txlock = rate >= 1.0 && rate <= 30.0;   /* TX PLL range */
        for (c = 0; c < 8; c++)
            clear_counters(&B.ch[c], now_s());
        r = 0;
    }
    UNLOCK();
    return r;
}

B32 API APIClockOut4044B(uint8_t inst, int32_t out, int32_t div)
{
    B32 r;
    LOCK();
    r = ok(inst) && out >= 0 && out <= 3 && div >= 0 && (out != 3 || (B.reg[0x600] == 0xABCD && div >= 4 && !(div & (div - 1))));
    if (r)
        B.clkout = out, B.clkdiv = div;
    UNLOCK();
    return r;
}

static double clock_mhz(void)
{
    if (B.clkout == 0)
        return B.rate * 1000 / 32 / pow(2, B.clkdiv);
    return B.clkout == 3 ? B.rate * 1000 / B.clkdiv : NAN;
}

B32 API APIMonitor(uint8_t inst, int32_t c, uint8_t id, double *v)
{
    B32 r;
    chan_t *k;
    LOCK();
    r = ok(inst) && c >= 0 && c < 8 && v;
    k = &B.ch[r ? c : 0];
    if (r)
        switch (id)
        {
        case 1: *v = B.rate; break;
        case 2: *v = clock_mhz(); break;
        case 5: *v = k->tx; break;
        case 6: *v = (double)((uint64_t)k->uhi << 32 | k->ulo); break;
        case 8: *v = k->txinv; break;
        case 9: *v = k->level; break;
        case 10: *v = k->rx; break;
        case 11: *v = k->rxinv; break;
        case 13: *v = locked(c); break;
        case 14: *v = k->pre; break;
        case 15: *v = k->post; break;
        case 17: *v = k->ctle; break;
        case 31: *v = k->inner; break;
        case 32: *v = B.precode; break;
        case 33: *v = B.gray; break;
        case 34: *v = B.fec; break;
        case 35: *v = B.eye; break;
        case 37: *v = B.fectype; break;
        case 44: *v = B.side; break;
        case 49: *v = k->main_; break;
        case 50: *v = k->outer; break;
        case 54: case 55: case 56: case 57: case 58: case 59: case 60: *v = k->tap[id - 54]; break;
        case 68: *v = k->dsp; break;
        default: r = 0;
        }
    UNLOCK();
    return r;
}

/* ---------------------------------------------------------------- C. per-channel settings ---------------------------------------------------------------- */
#define SETTER(name, field)                                                  \
    B32 API name(uint8_t inst, int32_t c, int32_t v)                         \
    {                                                                        \
        B32 r;                                                               \
        LOCK();                                                              \
        if ((r = ok(inst) && c >= 0 && c < 8))                               \
            B.ch[c].field = v;                                               \
        UNLOCK();                                                            \
        return r;                                                            \
    }
SETTER(APIInnerEyeLevel, inner)
SETTER(APIOuterEyeLevel, outer)
SETTER(APIPreEmphasis, pre)
SETTER(APIPostEmphasis, post)
SETTER(APITap0, tap[0])
SETTER(APITap1, tap[1])
SETTER(APITap2, tap[2])
SETTER(APITap3, tap[3])
SETTER(APITap4, tap[4])
SETTER(APITap5, tap[5])
SETTER(APITap6, tap[6])
SETTER(APIDSPMode, dsp)
SETTER(APICTLESetValue, ctle)

B32 API APIMainTap(uint8_t inst, int32_t c, int32_t v, int32_t mode)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && c >= 0 && c < 8 && (mode == 0 || mode == 1)))
        B.ch[c].main_ = v;
    UNLOCK();
    return r;
}

B32 API APIOutputLevel(uint8_t inst, int32_t c, double v)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && c >= 0 && c < 8))
        B.ch[c].level = v;
    UNLOCK();
    return r;
}

B32 API APISetPRBSPattern(uint8_t inst, int32_t c, int32_t tx, int32_t rx, int32_t txinv, int32_t rxinv)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && c >= 0 && c < 8))
    {
        chan_t *k = &B.ch[c];
        k->tx = tx, k->rx = rx, k->txinv = txinv != 0, k->rxinv = rxinv != 0;
    }
    UNLOCK();
    return r;
}

B32 API APISetTxUserPatternVega(uint8_t inst, int32_t c, uint32_t lo, uint32_t hi)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && c >= 0 && c < 8))
        B.ch[c].ulo = lo, B.ch[c].uhi = hi;
    UNLOCK();
    return r;
}

int32_t API APIErrorInsertionPolarise(uint8_t inst, int32_t c, int32_t enable, int32_t gap, int32_t mode, int32_t words)
{
    int32_t r = -1;
    LOCK();
    if (ok(inst) && c >= 0 && c < 8 && gap >= 0 && words >= 0)
    {
        chan_t *k = &B.ch[c];
        k->inj_on = enable != 0, k->inj_gap = gap, k->inj_mode = mode, k->inj_words = words;
        k->inj_t0 = now_s(), k->inj_done = 0;
        if (enable && !continuous(mode) && B.ber_run && locked(c))
            burst(k, 1, 1, word_mode(mode) ? 10 : 1);
        r = 0;
    }
    UNLOCK();
    return r;
}

B32 API APIPRBSVerfication(uint8_t inst, int32_t c)
{
    B32 r;
    LOCK();
    r = ok(inst) && c >= 0 && c < 8 && locked(c);
    UNLOCK();
    return r;
}

B32 API APIReadTXLock(uint8_t inst, int32_t c, int32_t *st)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && c >= 0 && c < 8 && st))
        *st = B.txlock;
    UNLOCK();
    return r;
}

B32 API APISyncPresent_noLOSync(uint8_t inst, int32_t c)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && c >= 0 && c <= 8))
        resync(c);
    UNLOCK();
    return r;
}

/* ---------------------------------------------------------------- D. BER, FEC, SER, SNR, histogram ---------------------------------------------------------------- */
B32 API APIRealTimeBEREnable(uint8_t inst, int32_t en)
{
    B32 r;
    int c;
    LOCK();
    if ((r = ok(inst) && (en == 1 || en == 2)))
    {
        double t = now_s();
        if (en == 1)
        {
            for (c = 0; c < 8; c++)
                clear_counters(&B.ch[c], t);
            B.ber_t0 = B.ber_last = t;
        }
        B.ber_run = en == 1;
        B.ber_stop = t;
    }
    UNLOCK();
    return r;
}

static uint32_t ber_secs(void) { return B.ber_t0 ? (uint32_t)((B.ber_run ? now_s() : B.ber_stop) - B.ber_t0) : 0; }

B32 API APIReadRealTimeBER(uint8_t inst, uint64_t *err, uint32_t *secs)
{
    B32 r;
    int c;
    LOCK();
    if ((r = ok(inst) && err && secs))
    {
        for (c = 0; c < 8; c++)
            err[c] = (uint64_t)B.ch[c].err;
        *secs = ber_secs();
    }
    UNLOCK();
    return r;
}

int32_t API APIReadErrorCorrectionPolarisAll(uint8_t inst, uint64_t *ber, uint64_t *corr, uint64_t *cw, uint64_t *uncorr, int32_t *aligned, int32_t *hist)
{
    int32_t r = -1;
    int c;
    LOCK();
    if (ok(inst) && ber && corr && cw && uncorr && aligned && hist)
    {
        for (c = 0; c < 8; c++)
        {
            chan_t *k = &B.ch[c];
            ber[c] = ber_secs();   /* the caller reads [0] as the measurement time */
            cw[c] = B.fec ? (uint64_t)k->cw : 0;
            corr[c] = B.fec ? (uint64_t)k->corr : 0;
            uncorr[c] = B.fec ? (uint64_t)k->uncorr : 0;
            aligned[c] = B.fec && locked(c);
            hist[c] = aligned[c];
        }
        r = 0;
    }
    UNLOCK();
    return r;
}

int32_t API APIReadSER(uint8_t inst, uint64_t *sym)
{
    int32_t r = -1;
    int c, n;
    LOCK();
    if (ok(inst) && sym)
    {
        for (c = 0; c < 8; c++)
        {
            chan_t *k = &B.ch[c];
            for (n = 0; n < 15; n++)
                sym[c * 15 + n] = !B.fec ? 0 : n ? (uint64_t)k->ser[n] : (uint64_t)fmax(0, k->cw - k->corr - k->uncorr);
        }
        r = 0;
    }
    UNLOCK();
    return r;
}

static void eye_levels(int c, double lv[4], int *n, double *sigma)   /* received levels (mV) and noise of a lane */
{
    chan_t *k = &B.ch[c];
    double a = k->level * gain(B.rate >= 15) / 2 * abs(k->main_) / 1000.0;
    double isi = fabs(loss(B.rate) - k->post / 1000.0 - k->ctle / 20.0) + abs(k->pre) / 1000.0;
    if (k->dsp == 2)
        isi /= 2;
    *sigma = 2.0 * (1 + B.rate / 30.0) + isi * a / 2;
    if (pam4())
    {
        double o = a * k->outer / 2000.0, i = a / 3 * k->inner / 1000.0;
        lv[0] = -o, lv[1] = -i, lv[2] = i, lv[3] = o, *n = 4;
    }
    else
        lv[0] = -a, lv[1] = a, *n = 2;
}

B32 API APIGetPam4SignalToNoiseRatio(uint8_t inst, int32_t c, double *v)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && c >= 0 && c < 8 && v && sig(c)))
    {
        double lv[4], s, gap = INFINITY;
        int n, i;
        eye_levels(c, lv, &n, &s);
        for (i = 1; i < n; i++)
            gap = fmin(gap, fabs(lv[i] - lv[i - 1]));
        *v = fmax(0, 20 * log10(gap / (2 * s)));
    }
    UNLOCK();
    return r;
}

B32 API APIGetPam4Histogram(uint8_t inst, int32_t c, double *x, double *y)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && c >= 0 && c < 8 && x && y && sig(c)))
    {
        double lv[4], s;
        int n, i, j;
        eye_levels(c, lv, &n, &s);
        for (i = 0; i < 160; i++)
        {
            x[i] = lv[0] * 1.5 + i * (lv[n - 1] - lv[0]) * 1.5 / 159;
            for (y[i] = 0, j = 0; j < n; j++)
                y[i] += round(1e4 / n * exp(-(x[i] - lv[j]) * (x[i] - lv[j]) / (2 * s * s)));
        }
    }
    UNLOCK();
    return r;
}

/* ---------------------------------------------------------------- E-K. transceiver adapters ---------------------------------------------------------------- */
static B32 pin(uint8_t inst, int f, int id, int32_t rw, int32_t index, int32_t *st)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && B.adapter == f && index == 0 && (rw == 0 || rw == 1) && st))
    {
        if (rw == 0)
            *st = B.pin[id];
        else
        {
            if (id == P_RST && *st && !B.pin[P_RST])
                clear_controls();
            B.pin[id] = *st != 0;
        }
    }
    UNLOCK();
    return r;
}

static B32 status(uint8_t inst, int f, int id, int32_t index, int32_t *st)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && B.adapter == f && index == 0 && st))
        switch (id)
        {
        case S_PRS: *st = B.present; break;
        case S_INT: case S_GLB: *st = B.present && anylos(); break;
        case S_LOS: *st = f == SFP || f == SFPDD ? !txen(0) : anylos(); break;
        case S_LOS2: *st = !txen(1); break;
        case S_TXF: *st = !B.present; break;   /* open-collector fault line pulled up on an empty cage */
        case S_HIPWR: *st = active() && !B.pin[P_LP]; break;
        case S_READY: *st = active(); break;
        case S_ABS: *st = !B.present; break;
        default: *st = 0;
        }
    UNLOCK();
    return r;
}

static B32 sense(uint8_t inst, int f, int id, int32_t index, double *v)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && B.adapter == f && index == 0 && v))
        *v = id < I_ALL ? volts(id) : B.present * rail(id - I_ALL) / 3.3 * (f == QDD || f == OSFP ? 1000 : 1);   /* QDD, OSFP in mA */
    UNLOCK();
    return r;
}

static B32 i2c(uint8_t inst, int f, int dev, int32_t addr, double *rd, double wr)
{
    B32 r;
    LOCK();
    r = ok(inst) && B.adapter == f && active() && (B.pin[P_SEL] || (f != QDD && f != QSFP)) && addr >= 0 && addr < 256 && (dev == 0 || dev == 1);
    if (r)
    {
        uint8_t *p = f == SFP && dev == 0 ? B.a0 + addr : addr < 128 ? B.lower + addr : B.page[B.lower[127]] + addr - 128;
        if (rd)
            refresh(), *rd = *p;
        else
            *p = (uint8_t)(int)wr;
    }
    else if (rd)
        *rd = 255;
    UNLOCK();
    return r;
}

static B32 mdio(uint8_t inst, int32_t addr, double *rd, double wr)
{
    B32 r;
    LOCK();
    if ((r = ok(inst) && B.adapter == CFP2 && active() && addr >= 0 && addr < 0x10000))
    {
        if (rd)
            refresh(), *rd = B.mdio[addr];
        else
            B.mdio[addr] = (uint16_t)(int)wr;
    }
    else if (rd)
        *rd = -1;
    UNLOCK();
    return r;
}

#define PIN(n, f, id) B32 API n(uint8_t i, uint8_t rw, int32_t x, int32_t *s) { return pin(i, f, id, rw, x, s); }
#define PIN32(n, f, id) B32 API n(uint8_t i, int32_t rw, int32_t x, int32_t *s) { return pin(i, f, id, rw, x, s); }
#define STS(n, f, id) B32 API n(uint8_t i, int32_t x, int32_t *s) { return status(i, f, id, x, s); }
#define SNS(n, f, id) B32 API n(uint8_t i, int32_t x, double *v) { return sense(i, f, id, x, v); }
#define I2C(r, w, f) \
    B32 API r(uint8_t i, int32_t a, double *d) { return i2c(i, f, 1, a, d, 0); } \
    B32 API w(uint8_t i, int32_t a, double d) { return i2c(i, f, 1, a, NULL, d); }

/* E. QSFP-DD */
STS(APIQDD_4054_MODPRS, QDD, S_PRS)
STS(APIQDD_4054_INT, QDD, S_INT)
PIN(APIQDD_4054_MODINIT, QDD, P_LP)
PIN(APIQDD_4054_MODSEL, QDD, P_SEL)
PIN(APIQDD_4054_MODRST, QDD, P_RST)
SNS(APIQDD_4054_Voltage, QDD, V_ALL)
SNS(APIQDD_4054_VCC_Current, QDD, I_ALL)
SNS(APIQDD_4054_VCC1_Current, QDD, I_BASE)
SNS(APIQDD_4054_VCCTX_Current, QDD, I_TX)
SNS(APIQDD_4054_VCCRX_Current, QDD, I_RX)
I2C(APIQDD_ReadI2C, APIQDD_WriteI2C, QDD)
/* F. OSFP */
STS(APIOSFP_4054_MODPRS, OSFP, S_PRS)
STS(APIOSFP_4054_INT, OSFP, S_INT)
PIN(APIOSFP_4054_MODLP, OSFP, P_LP)
PIN(APIOSFP_4054_MODRST, OSFP, P_RST)
SNS(APIOSFP_4054_Voltage, OSFP, V_ALL)
SNS(APIOSFP_4054_VCC_Current, OSFP, I_ALL)
I2C(APIOSFP_4054_ReadI2C, APIOSFP_4054_WriteI2C, OSFP)
/* G. QSFP */
STS(APIQSFP_4054_MODPRS, QSFP, S_PRS)
STS(APIQSFP_4054_INT, QSFP, S_INT)
PIN(APIQSFP_4054_LPMODE, QSFP, P_LP)
PIN(APIQSFP_4054_MODSEL, QSFP, P_SEL)
PIN(APIQSFP_4054_MODRST, QSFP, P_RST)
SNS(APIQSFP_4054_VCC1, QSFP, V_BASE)
SNS(APIQSFP_4054_VCCTX, QSFP, V_TX)
SNS(APIQSFP_4054_VCCRX, QSFP, V_RX)
SNS(APIQSFP_4054_VCC_Current, QSFP, I_ALL)
I2C(APIQSFP_ReadI2C, APIQSFP_WriteI2C, QSFP)
/* H. SFP: index 0 = A0h, 1 = A2h */
STS(APISFP_4054_MODPRS, SFP, S_PRS)
STS(APISFP_4054_LOS, SFP, S_LOS)
STS(APISFP_4054_TXFault, SFP, S_TXF)
PIN(APISFP_4054_TXDIS, SFP, P_TXDIS)
PIN(APISFP_4054_RS0, SFP, P_RS0)
PIN(APISFP_4054_RS1, SFP, P_RS1)
SNS(APISFP_4054_VCCT, SFP, V_TX)
SNS(APISFP_4054_VCCR, SFP, V_RX)
SNS(APISFP_4054_Current_Sense, SFP, I_ALL)
B32 API APISFP_ReadI2C(uint8_t i, int32_t dev, int32_t a, double *d) { return i2c(i, SFP, dev, a, d, 0); }
B32 API APISFP_WriteI2C(uint8_t i, int32_t dev, int32_t a, double d) { return i2c(i, SFP, dev, a, NULL, d); }
/* I. SFP-DD */
STS(APISFPDD_4054_MODPRS, SFPDD, S_PRS)
STS(APISFPDD_4054_LOS, SFPDD, S_LOS)
STS(APISFPDD_4054_LOS_DD, SFPDD, S_LOS2)
STS(APISFPDD_4054_TXFault, SFPDD, S_TXF)
STS(APISFPDD_4054_TXFault_DD, SFPDD, S_TXF)
PIN(APISFPDD_4054_TXDIS, SFPDD, P_TXDIS)
PIN(APISFPDD_4054_TXDIS_DD, SFPDD, P_TXDIS2)
PIN(APISFPDD_4054_RS0, SFPDD, P_RS0)
PIN(APISFPDD_4054_RS0_DD, SFPDD, P_RS0B)
PIN(APISFPDD_4054_RS1, SFPDD, P_RS1)
PIN(APISFPDD_4054_RS1_DD, SFPDD, P_RS1B)
PIN(APISFPDD_4054_InitMode, SFPDD, P_LP)
PIN(APISFPDD_4054_RSVD, SFPDD, P_RSVD)
PIN(APISFPDD_4054_RSVD2, SFPDD, P_RSVD2)
SNS(APISFPDD_4054_VCCT, SFPDD, V_TX)
SNS(APISFPDD_4054_VCCR, SFPDD, V_RX)
SNS(APISFPDD_4054_Current_T, SFPDD, I_TX)
SNS(APISFPDD_4054_Current_R, SFPDD, I_RX)
I2C(APISFPDD_ReadI2C, APISFPDD_WriteI2C, SFPDD)
/* J. CFP2 (MDIO) */
STS(APICFP2_4054_MODPRS, CFP2, S_PRS)
STS(APICFP2_4054_RXLOS, CFP2, S_LOS)
STS(APICFP2_4054_GLB_ALRM, CFP2, S_GLB)
STS(APICFP2_4054_PRG_ALRM1, CFP2, S_HIPWR)
STS(APICFP2_4054_PRG_ALRM2, CFP2, S_READY)
STS(APICFP2_4054_PRG_ALRM3, CFP2, S_FAULT)
PIN32(APICFP2_4054_TXDIS, CFP2, P_TXDIS)
PIN32(APICFP2_4054_LOPWR, CFP2, P_LP)
PIN32(APICFP2_4054_RST, CFP2, P_RST)
PIN32(APICFP2_4054_PORTADD0, CFP2, P_PA0)
PIN32(APICFP2_4054_PORTADD1, CFP2, P_PA1)
PIN32(APICFP2_4054_PORTADD2, CFP2, P_PA2)
PIN32(APICFP2_4054_PRG_CNTL1, CFP2, P_PC1)
PIN32(APICFP2_4054_PRG_CNTL2, CFP2, P_PC2)
PIN32(APICFP2_4054_PRG_CNTL3, CFP2, P_PC3)
SNS(APICFP2_4054_Voltage_Sense, CFP2, V_ALL)
SNS(APICFP2_4054_Current_Sense, CFP2, I_ALL)
B32 API APICFP2_4054_ReadMDIO(uint8_t i, int32_t a, double *d) { return mdio(i, a, d, 0); }
B32 API APICFP2_4054_WriteMDIO(uint8_t i, int32_t a, double d) { return mdio(i, a, NULL, d); }
/* K. CFP8: no adapter type names it, so it is never the plugged adapter and these refuse */
STS(APICFP_4054_MODABS, CFP8, S_ABS)
STS(APICFP_4054_RXLOS, CFP8, S_LOS)
STS(APICFP_4054_GLBAlarm, CFP8, S_GLB)
SNS(APICFP_4054_Voltage, CFP8, V_ALL)
SNS(APICFP_4054_Current, CFP8, I_ALL)
PIN(APICFP_4054_TXDIS, CFP8, P_TXDIS)
PIN(APICFP_4054_MODLP, CFP8, P_LP)
PIN(APICFP_4054_MODSEL, CFP8, P_SEL)
PIN(APICFP_4054_MODRST, CFP8, P_RST)
