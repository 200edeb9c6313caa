"""Plain stand-in for the platforms' message signatures (SM2 with SM3, default user id, DER in
Base64), over the text the plug-in's SM2Crypto stand-in signs: the JSON with its keys sorted,
compact, followed by "&key=" + secret. Keys as that stand-in reads them: private key Base64 of d,
public key Base64 of 04|X|Y. The cipher work is handed on to Debian's python3-botan."""
import base64
import json

import botan2

CURVE, PADDING = "sm2p256v1", "1234567812345678,SM3"


def text(data, secret):
    def ordered(v):
        if isinstance(v, dict):
            return {k: ordered(v[k]) for k in sorted(v)}
        return [ordered(x) for x in v] if isinstance(v, list) else v
    return json.dumps(ordered(data), ensure_ascii=False, separators=(",", ":")) + "&key=" + secret


def sign(data, secret, private_key):
    key = botan2.PrivateKey.load_sm2(CURVE, botan2.MPI("0x" + base64.b64decode(private_key).hex()))
    signer = botan2.PKSign(key, PADDING, der=True)
    # PKSign.update passes the length in characters, not in UTF-8 bytes: the bytes go to the library's call itself
    message = text(data, secret).encode("utf-8")
    botan2._DLL.botan_pk_op_sign_update(signer._PKSign__obj, message, len(message))
    return base64.b64encode(signer.finish(botan2.RandomNumberGenerator())).decode()


def verify(data, secret, public_key, signature):
    point = base64.b64decode(public_key)
    key = botan2.PublicKey.load_sm2(CURVE, botan2.MPI("0x" + point[1:33].hex()), botan2.MPI("0x" + point[33:].hex()))
    verifier = botan2.PKVerify(key, PADDING, der=True)
    verifier.update(text(data, secret).encode("utf-8"))
    try:
        return verifier.check_signature(base64.b64decode(signature))
    except (botan2.BotanException, ValueError):
        return False
