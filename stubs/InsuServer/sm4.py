"""Plain stand-in for the fixed-address services' message protection: SM4-ECB with PKCS7 padding
(GB/T 32907), text as upper-case hex, and the key made as the plug-in's SM2Crypto stand-in makes
it (first 16 bytes of SM4-ECB(appId) under the secret cut or zero-padded to 16 bytes)."""

SBOX = bytes.fromhex(
    "d690e9fecce13db716b614c228fb2c052b679a762abe04c3aa44132649860699"
    "9c4250f491ef987a33540b43edcfac62e4b31ca9c908e89580df94fa758f3fa6"
    "4707a7fcf37317ba83593c19e6854fa8686b81b27164da8bf8eb0f4b70569d35"
    "1e240e5e6358d1a225227c3b01217887d40046579fd327524c3602e7a0c4c89e"
    "eabf8ad240c738b5a3f7f2cef96115a1e0ae5da49b341a55ad933230f58cb1e3"
    "1df6e22e8266ca60c02923ab0d534e6fd5db3745defd8e2f03ff6a726d6c5b51"
    "8d1baf92bbddbc7f11d95c411f105ad80ac13188a5cd7bbd2d74d012b8e5b4b0"
    "8969974a0c96777e65b9f109c56ec68418f07dec3adc4d2079ee5f3ed7cb3948")
FK = (0xA3B1BAC6, 0x56AA3350, 0x677D9197, 0xB27022DC)
CK = [int.from_bytes(bytes(((4 * i + j) * 7) & 0xFF for j in range(4)), "big") for i in range(32)]


def rol(x, n):
    return ((x << n) | (x >> (32 - n))) & 0xFFFFFFFF


def tau(x):
    return int.from_bytes(bytes(SBOX[b] for b in x.to_bytes(4, "big")), "big")


def round_keys(key):
    k = [int.from_bytes(key[i:i + 4], "big") ^ FK[i // 4] for i in range(0, 16, 4)]
    for i in range(32):
        t = tau(k[i + 1] ^ k[i + 2] ^ k[i + 3] ^ CK[i])
        k.append(k[i] ^ t ^ rol(t, 13) ^ rol(t, 23))
    return k[4:]


def block(rk, data):
    x = [int.from_bytes(data[i:i + 4], "big") for i in range(0, 16, 4)]
    for r in rk:
        t = tau(x[-3] ^ x[-2] ^ x[-1] ^ r)
        x.append(x[-4] ^ t ^ rol(t, 2) ^ rol(t, 10) ^ rol(t, 18) ^ rol(t, 24))
    return b"".join(v.to_bytes(4, "big") for v in reversed(x[-4:]))


def ecb(key, data, encrypt):
    rk = round_keys(key)
    rk = rk if encrypt else rk[::-1]
    if encrypt:
        n = 16 - len(data) % 16
        data = data + bytes([n]) * n
    out = b"".join(block(rk, data[i:i + 16]) for i in range(0, len(data), 16))
    if not encrypt:
        n = out[-1]
        if not 1 <= n <= 16 or out[-n:] != bytes([n]) * n:
            raise ValueError("bad padding")
        out = out[:-n]
    return out


def key_of(app_id, secret):
    s = secret.encode("utf-8")[:16].ljust(16, b"\0")
    return ecb(s, app_id.encode("utf-8"), True)[:16]


def encrypt(text, app_id, secret):
    return ecb(key_of(app_id, secret), text.encode("utf-8"), True).hex().upper()


def decrypt(hex_text, app_id, secret):
    return ecb(key_of(app_id, secret), bytes.fromhex(hex_text), False).decode("utf-8")

